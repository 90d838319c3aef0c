/*
 * Flies an answer object along a path with iTween and adds per-frame motion effects.
 * ActionAnswerStart turns on the optional moving sound, records the start position and begins the
 * path move. The move's completion callback ActionAnswerEnd clears the flag and stops the sound.
 * While the flag is set, MoveAction compares the object's position with the last frame's. For any
 * change it pushes the object a further step by the same amount, drops a trail copy, spins the
 * object by the screen-space motion and grows it by scaleSpeed.
 */
using UnityEngine;

public class AnswerAction_QuizS104_02_01 : MonoBehaviour
{
	public Camera GameCamera;
	
	public GameObject answerItem;
	public GameObject answerItemPath;
	public float pathMoveTime = 3.0f;
	
	public float rotationSpeed = 5.0f;
	public Vector3 scaleSpeed = new Vector3(0.005f, 0.005f, 0.005f);
    private Vector3 posNowMouse = Vector3.zero;
    private Vector3 posPrevMouse = Vector3.zero;
	private Vector3 posDistance = Vector3.zero;
	
	private Vector3 answerItem_OrgPosition;
	private Vector3 answerItem_movePosition;
	
	public GameObject effTrail;
	public float gapItem_effTrail_z;
	
	public GameObject effMovingSound;
	
	private bool isAction;
	
	// Use this for initialization
	void Start()
	{
		isAction = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		MoveAction();
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////
	
	private void ActionAnswerStart()
	{
		isAction = true;
		if(effMovingSound != null)
		{
			effMovingSound.SetActive(true);
		}
		
		posNowMouse = answerItem.transform.position;
		posPrevMouse = answerItem.transform.position;
		
		iTween.MoveTo(answerItem, iTween.Hash ("path", answerItemPath.GetComponent<LcPath>().forms, "time", pathMoveTime, "easetype", iTween.EaseType.linear, "oncomplete", "ActionAnswerEnd", "oncompletetarget", this.gameObject));
	}
	
	private void ActionAnswerEnd()
	{
		isAction = false;
		if(effMovingSound != null)
		{
			effMovingSound.SetActive(false);
		}
	}
	
	private void MoveAction()
	{
		if(isAction == false)
		{
			return;
		}
		
        posNowMouse = answerItem.transform.position;
        posDistance = Vector3.zero;
        if (posNowMouse != posPrevMouse)
        {
            posDistance = posNowMouse - posPrevMouse;
			
			answerItem_movePosition = answerItem.transform.position;
			answerItem_movePosition += posDistance;
			answerItem.transform.position = answerItem_movePosition;
			if(effTrail != null)
			{
				GameObject tmpTrailObj = Instantiate(effTrail, answerItem_movePosition, effTrail.transform.rotation);
				tmpTrailObj.SetActive(true);
			}
			
            // Screen-space deltas drive the spin: a 10-pixel upward screen move with rotationSpeed
            // 5 gives -50 degrees about x, and a horizontal move turns the object about y in the
            // same way.
            answerItem.transform.Rotate(new Vector3((GameCamera.WorldToScreenPoint(posPrevMouse).y - GameCamera.WorldToScreenPoint(posNowMouse).y) * rotationSpeed,
			-(GameCamera.WorldToScreenPoint(posPrevMouse).x - GameCamera.WorldToScreenPoint(posNowMouse).x) * rotationSpeed,
			0));
			
			// Scale grows on every frame the object moves and has no upper limit, so a longer or
			// slower path ends with a larger object.
			answerItem.transform.localScale += scaleSpeed;

            posPrevMouse = posNowMouse;
        }
	}
}
