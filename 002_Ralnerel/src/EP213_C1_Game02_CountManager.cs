/*
 * Animates one berry object onto its matching count slot, then makes that slot's number object
 * show itself. CountNumber starts rotate, scale and move tweens that share time, delay and easing;
 * only the move tween calls back CountMoveComplete, which reuses the stored index.
 */
using UnityEngine;

public class EP213_C1_Game02_CountManager : MonoBehaviour
{

	public GameObject[] BerryPositionObj;
	public GameObject[] NumberObjs;
	public GameObject[] CountPositions;
	public float fCountMoveTime = 0.5f;
	public float fCountMoveDelayTime;
	public string strCountEaseType = "easeInQuad";
	public float fScaleRate = 2f;
	public int nCountIndex = 0;
	public GameObject Eff_Count;

	// Use this for initialization
	void Start ()
	{
	
	}


			//카운트 팔락팔락 넘기기
	public void CountNumber (string strIndex)
	{
				// The input is one-based, so "1" selects element 0. The index is kept in the field
				// for the completion callback, so a second call before that callback fires changes
				// which number is shown.
				nCountIndex = int.Parse (strIndex) - 1;

				iTween.RotateTo (BerryPositionObj [nCountIndex], iTween.Hash (
					"rotation", CountPositions [nCountIndex].transform.eulerAngles,
					"time", fCountMoveTime,
					"delay", fCountMoveDelayTime,
					"easetype", strCountEaseType
						));
				iTween.ScaleTo (BerryPositionObj [nCountIndex], iTween.Hash (
					"scale", CountPositions [nCountIndex].transform.localScale * fScaleRate,
					"time", fCountMoveTime,
					"delay", fCountMoveDelayTime,
					"easetype", strCountEaseType
						));
				iTween.MoveTo (BerryPositionObj [nCountIndex], iTween.Hash (
					"position", CountPositions [nCountIndex].transform,
					"time", fCountMoveTime,
					"delay", fCountMoveDelayTime,
					"easetype", strCountEaseType,
					"oncomplete", "CountMoveComplete",
					"oncompletetarget", this.gameObject
						));
	}

	void CountMoveComplete ()
	{
		NumberObjs [nCountIndex].SendMessage ("ShowNumber", SendMessageOptions.DontRequireReceiver);
	}
}
