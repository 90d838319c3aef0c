using UnityEngine;

/// <summary>
/// The with111 card quiz's game controller. It is GameController_quiz111 (the touch flag
/// isTouchEnable with EnalbeTouch, DisableTouch and GetTouchState, the background pick) joined to the
/// with111 question manager: a wrong pick blocks touch and starts that manager's SelectedFail.
/// </summary>
public class GameController_with111 : GameController_quiz111
{
	public QuestionManager_with111 questionMng_with111;

	public new void SelectedFail ()
	{
		isTouchEnable.SetActive (false);
		questionMng_with111.SendMessage ("SelectedFail", SendMessageOptions.DontRequireReceiver);
	}
}
