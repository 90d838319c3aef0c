using UnityEngine;

[System.Serializable]
public class AutoScaleSet_Blooming : MonoBehaviour {
	public GameObject[] targetObject;		//Animation 대상 object
	public Vector3 targetScale;				//Setting 할 값
	public float delayTime;					//Animation 전 대기 시간
	public float playTime;					//Animation 수행 시간
	
	//Use this for initialization
	public virtual void Start () {
	
	}

	/// <summary>
	/// Runs on every enable. It reactivates each target and tweens it to targetScale, starting
	/// after delayTime and lasting playTime seconds.
	/// </summary>
	public virtual void OnEnable () {
		for(int i = 0, ui = targetObject.Length; i < ui; i++) {
			if(targetObject[i].activeSelf == false)
				targetObject[i].SetActive(true);
			
			iTween.ScaleTo(targetObject[i].gameObject, iTween.Hash("scale", targetScale, "delay", delayTime, "time", playTime)); 
		}
	}
}
