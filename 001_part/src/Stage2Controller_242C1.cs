/*
 * Runs sub-stages in which the player drags over numbered guide stars, in order, to tear a paper.
 * Start counts each sub-stage's stars and opens the first one. While touch is enabled, Update
 * raycasts the pointer on every frame of a press or drag. A hit on the next expected star goes to
 * DragSuccess, which hides the star, nudges the paper and makes the following star pulse. Every
 * per-stage array is indexed by successStageCount minus one.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class Stage2Controller_242C1 : MonoBehaviour
{
	public GameObject[] waitingManager;

	public Camera targetCamera;

	public GameObject[] subStage;

	public GameObject nextStage;

	public GameObject[] subStageFinish;

	public Transform[] guideStarParent;

	public int[] guideStarCount;

	public GameObject[] pieceOfPaper;

	public GameObject[] paperAnimationClip;

	public GameObject soundRip;

	public GameObject soundRipMove;

	private GameObject hitObject;

	/// <summary>
	/// 1-based number of the open sub-stage; it is 0 only until Start calls NextSubStage.
	/// </summary>
	private int successStageCount;

	/// <summary>
	/// Stars already pulled in the open sub-stage; the next valid star has an index one higher.
	/// </summary>
	private int successSubStageCount;

	private RaycastHit hit;

	private Ray ray;

	private bool isTouchEnable;

	private bool onMouseDrag;

	private float _MoveXaxis;

	private float _RotZaxis;

	public Stage2Controller_242C1()
	{
		_MoveXaxis = -0.05f;
		_RotZaxis = -5f;
	}

	public virtual void Start()
	{
		int i = 0;
		// guideStarCount and guideStarParent must be at least as long as subStage.
		for (i = 0; i < subStage.Length; i++)
		{
			guideStarCount[i] = guideStarParent[i].childCount;
		}
		NextSubStage();
	}

	public virtual void Update()
	{
		if (isTouchEnable)
		{
			TouchListener();
		}
	}

	public virtual void TouchListener()
	{
		if (Input.GetMouseButtonDown(0) || onMouseDrag)
		{
			onMouseDrag = true;
			// CancelInvoke with no argument drops every pending Invoke on this component, not just
			// the idle hint.
			if (IsInvoking("PlayWaitingMessage"))
			{
				CancelInvoke();
			}
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100f))
			{
				hitObject = hit.transform.gameObject;
				string text = hitObject.name;
				// A star counts only when its index is one past the pulled count, so stars must be
				// crossed in order 1, 2, 3 and so on.
				if (text == "guide_star" && successSubStageCount + 1 == hitObject.gameObject.GetComponent<GuideStarItem_242C1>().GetIndex())
				{
					// Reaching the star count also shows the finish object: with 5 stars, hitting
					// star 5 after 4 pulls does both.
					if (hitObject.gameObject.GetComponent<GuideStarItem_242C1>().GetIndex() >= guideStarCount[successStageCount - 1])
					{
						DragSuccess();
						subStageFinish[successStageCount - 1].SetActive(true);
					}
					else
					{
						DragSuccess();
					}
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			onMouseDrag = false;
			hitObject = null;
			// Each release schedules an idle hint 10 seconds later.
			Invoke("PlayWaitingMessage", 10.0f);
		}
	}

	public virtual void DragSuccess()
	{
		successSubStageCount++;
		soundRipMove.SetActive(true);
		var enumerator = UnityRuntimeServices.GetEnumerator(guideStarParent[successStageCount - 1]);
		while (enumerator.MoveNext())
		{
			Transform iter = (Transform)enumerator.Current;
			if (iter.GetComponent<GuideStarItem_242C1>().GetIndex() == successSubStageCount)
			{
				iter.gameObject.SetActive(false);
				UnityRuntimeServices.Update(enumerator, iter);
				// Each pulled star moves the paper by -0.05 * 0.1 = -0.005 on x and turns it by -5
				// * 0.1 = -0.5 degrees on z, over 0.1 seconds.
				iTween.MoveAdd(pieceOfPaper[successStageCount - 1].gameObject, iTween.Hash("x", _MoveXaxis * 0.1f, "time", 0.1f, "easeType", iTween.EaseType.linear));
				iTween.RotateAdd(pieceOfPaper[successStageCount - 1].gameObject, iTween.Hash("z", _RotZaxis * 0.1f, "time", 0.1f, "easeType", iTween.EaseType.linear));
			}
			// The star after the one just hidden starts pulsing to show where to drag next.
			if (iter.GetComponent<GuideStarItem_242C1>().GetIndex() == successSubStageCount + 1)
			{
				iter.GetComponent<GuideStarItem_242C1>().StartZoomInOutEffect();
				UnityRuntimeServices.Update(enumerator, iter);
			}
		}
	}

	public virtual void NextSubStage()
	{
		soundRip.SetActive(true);
		onMouseDrag = false;
		if (successStageCount > 0)
		{
			subStage[successStageCount - 1].SetActive(false);
		}
		// This is a pre-increment: from 0 it opens subStage[0] and makes the stage number 1.
		subStage[++successStageCount - 1].SetActive(true);
		successSubStageCount = 0;
		// The first star pulses after a 1 second delay.
		Invoke("SetFirstStarZoomEffect", 1f);
	}

	public virtual void SetFirstStarZoomEffect()
	{
		var enumerator = UnityRuntimeServices.GetEnumerator(guideStarParent[successStageCount - 1]);
		while (enumerator.MoveNext())
		{
			Transform iter = (Transform)enumerator.Current;
			if (iter.GetComponent<GuideStarItem_242C1>().GetIndex() == 1)
			{
				iter.GetComponent<GuideStarItem_242C1>().StartZoomInOutEffect();
				UnityRuntimeServices.Update(enumerator, iter);
			}
		}
	}

	public virtual void PlayWaitingMessage()
	{
		// The method reschedules itself, so hints repeat every 10 seconds until a press or
		// DisableTouch cancels them.
		Invoke("PlayWaitingMessage", 10.0f);
		waitingManager[successStageCount - 1].SendMessage("PlayWaitingMessage", successSubStageCount);
	}

	public virtual void NextStage()
	{
		nextStage.SetActive(true);
	}

	public virtual void EnableTouch()
	{
		Invoke("PlayWaitingMessage", 10.0f);
		isTouchEnable = true;
	}

	public virtual void DisableTouch()
	{
		if (IsInvoking("PlayWaitingMessage"))
		{
			CancelInvoke();
		}
		isTouchEnable = false;
	}

	public virtual void Main()
	{
	}
}
