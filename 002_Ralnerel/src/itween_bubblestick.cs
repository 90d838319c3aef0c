using UnityEngine;

public class itween_bubblestick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		iTween.ScaleTo(this.gameObject , iTween.Hash("y", 0.04f, "x", 0.04f, "z", 0.04f,
			"easeType", iTween.EaseType.easeOutCirc
			,"time",0.5f,"oncomplete","FadeOuts"));
	
		// Starts together with the scale and uses the same 0.5 second length, so shrinking and
		// fading end at once.
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha",0f,"time",0.5f,"easeType",iTween.EaseType.easeInBack));	
	}
	

	// Update is called once per frame
	void Update () {
	
	}
}
