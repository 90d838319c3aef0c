/*
 * Coordinates the hand icons. On enable it sends StartAni to each active icon; on a click while
 * touchToDisable is set, it sends StopAni and deactivates itself. The icons read aniTime,
 * delayTime and repeatCount through the getters and call End here when their own loop finishes.
 */
using UnityEngine;

[System.Serializable]
public class TouchGuideHandConroller_BloomingLIB : MonoBehaviour {
	public GameObject[] handIcon;
	public float aniTime = 0.3f;
	public float delayTime;
	public int repeatCount = 3;
	public bool touchToDisable = true;

	//Use this for initialization
	public virtual void Start () {
		
	}
	
	public virtual void OnEnable () {
		StartAni();
	}
	
	//Update is called once per frame
	public virtual void Update () {
		if(Input.GetMouseButtonDown(0) && touchToDisable)
		{
			StopAni();
			End();
		}
	}
	
	public virtual void StartAni () {
		for(int i = 0, ui = handIcon.Length; i < ui; i++) {
			// Inactive icons are skipped; SendMessage without DontRequireReceiver logs an error if
			// an icon has no matching method.
			if(handIcon[i].gameObject.activeSelf)
				handIcon[i].SendMessage("StartAni");
		}
	}
	
	public virtual void StopAni () {
		for(int i = 0, ui = handIcon.Length; i < ui; i++) {
			if(handIcon[i].gameObject.activeSelf)
				handIcon[i].SendMessage("StopAni");
		}
	}
	
	public virtual float GetAniTime () {
		return aniTime;
	}

	public virtual float GetDelayTime () {
		return delayTime;
	}

	public virtual int GetRepeatCount () {
		return repeatCount;
	}
	
	public virtual void End () {
		gameObject.SetActive(false);
	}
}
