using UnityEngine;

public class figure_shake : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		iTween.ShakePosition(this.gameObject, iTween.Hash("y", 0.03f, "x", 0.03f,"z", 0.03f,
			"easeType", iTween.EaseType.easeOutCirc
			,"time",1f,"oncomplete","FadeOuts"));


		// Runs alongside the shake with the same 1 second length, and its completion destroys the
		// object.
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha",0f,"time",1f,"easeType",iTween.EaseType.easeInBack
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
