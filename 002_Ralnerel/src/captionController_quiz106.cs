/*
 * Keeps the shared World.langCaptionIdx in line with isOn and saves it to PlayerPrefs. When off,
 * it stores -1. When on, Update replaces a -1 with 0.
 */
using UnityEngine;

public class captionController_quiz106 : MonoBehaviour {
	public bool isOn;
	int tempCaptionIdx;
	// Use this for initialization

	void Start () {
		tempCaptionIdx = World.langCaptionIdx;
		if(isOn){
			CaptionOn();
		}else{
			CaptionOff();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isOn == true && World.langCaptionIdx == -1)
		{
			World.langCaptionIdx = 0;
			tempCaptionIdx = World.langCaptionIdx;
		}
	}
	
	void CaptionOff(){
		World.langCaptionIdx = -1;
		PlayerPrefs.SetInt("World.langCaptionIdx", World.langCaptionIdx);
	
	}
	
	void CaptionOn(){
		PlayerPrefs.SetInt("World.langCaptionIdx", World.langCaptionIdx);
	
	}
	
	void OnDestroy(){
		PlayerPrefs.SetInt("World.langCaptionIdx", World.langCaptionIdx);
	}
	
	/// <summary>
	/// Restores the index that was read in Start.
	/// </summary>
	void CaptionInit(){
		World.langCaptionIdx = tempCaptionIdx;
	}
}
