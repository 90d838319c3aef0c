using UnityEngine;

[System.Serializable]
public class ZoomInOut : MonoBehaviour {
	
	
	
	public int number = 1;
	public float scale = 1.2f;
	public float time = 0.15f;
	
	
	
	Vector3 myScale = Vector3.one;
	
	// Use this for initialization
	public virtual void Start () {
		// Base scale is read at Start, so Action before Start scales from Vector3.one.
		myScale = transform.localScale;
				
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
	
	/// <summary>
	/// Queues number grow-and-shrink pairs, each step lasting time. With number 2 and time 0.15,
	/// steps start at 0, 0.15, 0.30 and 0.45 and end at 0.6 s.
	/// </summary>
	public virtual void Action (){
		
		var counter = 0;
		
		for (var ui = 0; ui < number; ui++) {
			
			float myDelay = (time * counter++);
			//let the Object grow
			iTween.ScaleTo(gameObject, iTween.Hash("scale" , new Vector3(myScale.x * scale , myScale.y * scale , myScale.z * scale) , 
			"time" , time , "delay" , myDelay, "easetype" , iTween.EaseType.easeInElastic));
			//let the Object shrink back to its original size
			myDelay = (time * counter++);
			
			iTween.ScaleTo(gameObject, iTween.Hash("scale" , new Vector3(myScale.x , myScale.y , myScale.z) , 
			"time" , time , "delay" , myDelay, "easetype" , iTween.EaseType.easeOutElastic));
			
			 Debug.Log("=========myDelay: " + myDelay + " ====== time : "+ time);
		}
		
	}
}
