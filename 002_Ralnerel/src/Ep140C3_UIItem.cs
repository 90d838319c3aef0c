/*
 * Tweens its GameObject's y to selectPositionY or notSelectPositionY over moveTime when it
 * receives SetFocus.
 */
using UnityEngine;

public class Ep140C3_UIItem : MonoBehaviour {
	
	public float 	selectPositionY;
	public float 	notSelectPositionY;
	public float 	originPositionY;
	public float	moveTime;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void SetFocus(bool isFocus)
	{
		// Cancelling any running tween first keeps quick focus changes from fighting over the
		// position.
		iTween.Stop(gameObject);
		if(isFocus)
		{
			iTween.MoveTo(gameObject, iTween.Hash("y", selectPositionY,
			                                      "time", moveTime ,
			                                      "easetype", iTween.EaseType.easeInOutQuad));
		}else{
			iTween.MoveTo(gameObject, iTween.Hash("y", notSelectPositionY,
			                                      "time", moveTime ,
			                                      "easetype", iTween.EaseType.easeInOutQuad));
		}
	}

}
