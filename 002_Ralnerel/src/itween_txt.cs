using UnityEngine;

public class itween_txt : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Only x and z are scaled, so y keeps its size. The total life is a 3.5 second scale plus
		// a 0.5 second fade, 4 seconds.
		iTween.ScaleTo(this.gameObject ,iTween.Hash("x", 0.05f,"z", 0.05f,
			"easeType", iTween.EaseType.spring
			,"time",3.5f,"oncomplete","FadeOuts"));
		
	}
	
	void FadeOuts()
	{
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha",0f,"time",0.5f,"easeType",iTween.EaseType.easeInBack
			, "oncomplete","EndEffect"));	
	}
	
	void EndEffect()
	{
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
