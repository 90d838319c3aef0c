/*
 * Opens the two halves of a paper door when the player hits their centers. Each hit disables touch
 * and that door's collider, then rotates the door for one second. OpenFinish ends the stage once
 * both flags are set, and otherwise re-enables touch.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Stage4Controller_242C1 : MonoBehaviour
{
	public Touch_Controller touchController;

	public WaitingMessage waitingMessageObject;

	public GameObject rightDoor;

	public GameObject leftDoor;

	public GameObject endScene;

	public GameObject hitObject;

	public GameObject soundDoor;

	public GameObject[] guideHand;

	private bool successRightDoor;

	private bool successLeftDoor;

	public Stage4Controller_242C1()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void HitObject(Transform t)
	{
		if (t != null)
		{
			hitObject = t.transform.gameObject;
			string text = t.transform.gameObject.name.ToString();
			if (text == "paper_door_center_L")
			{
				OpenDoor("left");
				// The flag is set long before the one-second tween finishes, so OpenFinish already
				// sees this door as opened.
				successLeftDoor = true;
			}
			else if (text == "paper_door_center_R")
			{
				OpenDoor("right");
				successRightDoor = true;
			}
		}
	}

	public virtual void NULLHitObject()
	{
	}

	public virtual void DragObject(Transform t)
	{
	}

	public virtual void ActionObject(Transform t)
	{
		// A release restarts the idle message timer.
		waitingMessageObject.WaitingRestart();
	}

	public virtual void OpenDoor(string s)
	{
		touchController.Disable_Touch();
		soundDoor.SetActive(true);
		string text = s.ToString();
		if (text == "left")
		{
			((BoxCollider)leftDoor.GetComponent(typeof(BoxCollider))).enabled = false;
			// The left door turns to z -175 and the right door to 175, each after a 0.1 s delay.
			iTween.RotateTo(leftDoor.gameObject, iTween.Hash("z", -175, "delay", 0.1f, "time", 1f, "easeType", iTween.EaseType.linear, "oncomplete", "OpenFinish", "oncompletetarget", gameObject));
		}
		else if (text == "right")
		{
			((BoxCollider)rightDoor.GetComponent(typeof(BoxCollider))).enabled = false;
			iTween.RotateTo(rightDoor.gameObject, iTween.Hash("z", 175, "delay", 0.1f, "time", 1f, "easeType", iTween.EaseType.linear, "oncomplete", "OpenFinish", "oncompletetarget", gameObject));
		}
	}

	/// <summary>
	/// Guide hand 0 belongs to the left door and hand 1 to the right; only unopened doors show one.
	/// </summary>
	public virtual void ShowWaitiongGuide()
	{
		if (!successRightDoor)
		{
			guideHand[1].SetActive(true);
		}
		if (!successLeftDoor)
		{
			guideHand[0].SetActive(true);
		}
	}

	public virtual void OpenFinish()
	{
		if (successRightDoor && successLeftDoor)
		{
			End();
		}
		else
		{
			touchController.Enable_Touch();
		}
	}

	public virtual void End()
	{
		endScene.SetActive(true);
	}

	public virtual void Main()
	{
	}
}
