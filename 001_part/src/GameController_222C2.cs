/*
 * Scores a four-colour matching game. HitObject receives each touched transform and matches its
 * name against four collider names, which map to indices 0 to 3 of dotLine and okIcon. The first
 * hit on a colour activates that line and icon, renames that colour's guide hand to "Completed" so
 * PlayGuideHand skips it, and calls Success. A repeat hit calls NULLHitObject instead. Success
 * counts matches and calls End once the count reaches dotLine.Length. The web methods pulse
 * sprites with chained iTween scale steps.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GameController_222C2 : MonoBehaviour
{
	public Touch_Controller touchController;

	public WaitingMessage waitingMessageObject;

	public GameObject[] dotLine;

	public GameObject[] okIcon;

	public GameObject[] dialogFail;

	public GameObject[] dialogSuccess;

	public GameObject dialogEnd;

	public GameObject rightSpiderWeb;

	public GameObject leftSpiderWeb;

	public GameObject game1;

	public GameObject game2;

	public GameObject successSound;

	public GameObject failSound;

	public GameObject completeSound;

	public GameObject[] guideHand;

	private GameObject hitObject;

	private int successCount;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void HitObject(Transform t)
	{
		// The waiting timer restarts on every touch, including a null one.
		waitingMessageObject.WaitingRestart();
		if (t != null)
		{
			string hitName = t.transform.gameObject.name.ToString();
			// A touch on CircleUI is only remembered. It scores nothing.
			if (hitName == "CircleUI")
			{
				hitObject = t.transform.gameObject;
			}
			else if (hitName == "BlueCollider")
			{
				// An active dotLine entry serves as the "already matched" flag, so each colour can
				// raise successCount at most once.
				if (!dotLine[0].activeSelf)
				{
					foreach (GameObject item in guideHand)
					{
						if (item.gameObject.name == "GuideHand_Ver3_Blue")
						{
							// The rename is the only record that this hand's colour is done.
							// PlayGuideHand reads it.
							item.gameObject.name = "Completed";
						}
					}
					dotLine[0].SetActive(true);
					okIcon[0].SetActive(true);
					Success();
				}
				else
				{
					NULLHitObject();
				}
			}
			else if (hitName == "PinkCollider")
			{
				if (!dotLine[1].activeSelf)
				{
					foreach (GameObject item2 in guideHand)
					{
						if (item2.gameObject.name == "GuideHand_Ver3_Pink")
						{
							item2.gameObject.name = "Completed";
						}
					}
					dotLine[1].SetActive(true);
					okIcon[1].SetActive(true);
					Success();
				}
				else
				{
					NULLHitObject();
				}
			}
			else if (hitName == "RedCollider")
			{
				if (!dotLine[2].activeSelf)
				{
					foreach (GameObject item3 in guideHand)
					{
						if (item3.gameObject.name == "GuideHand_Ver3_Red")
						{
							item3.gameObject.name = "Completed";
						}
					}
					dotLine[2].SetActive(true);
					okIcon[2].SetActive(true);
					Success();
				}
				else
				{
					NULLHitObject();
				}
			}
			else if (hitName == "YellowCollider")
			{
				if (!dotLine[3].activeSelf)
				{
					foreach (GameObject item4 in guideHand)
					{
						if (item4.gameObject.name == "GuideHand_Ver3_Yellow")
						{
							item4.gameObject.name = "Completed";
						}
					}
					dotLine[3].SetActive(true);
					okIcon[3].SetActive(true);
					Success();
				}
				else
				{
					NULLHitObject();
				}
			}
		}
	}

	public virtual void PlayGuideHand()
	{
		// Activates only the first hand, in array order, whose name is not "Completed". Hands
		// activated earlier are left as they are.
		foreach (GameObject item in guideHand)
		{
			if (item.gameObject.name != "Completed")
			{
				item.gameObject.SetActive(true);
				break;
			}
		}
	}

	public virtual void ShakeLeftWeb()
	{
		// Four 0.15-second steps, started 0, 0.15, 0.3 and 0.45 seconds apart, grow the web to 5.2
		// and back to 5 twice.
		iTween.ScaleTo(leftSpiderWeb.gameObject, iTween.Hash("x", 5.2f, "y", 5.2f, "z", 5.2f, "Time", 0.15f));
		iTween.ScaleTo(leftSpiderWeb.gameObject, iTween.Hash("x", 5f, "y", 5f, "z", 5f, "Time", 0.15f, "delay", 0.15f));
		iTween.ScaleTo(leftSpiderWeb.gameObject, iTween.Hash("x", 5.2f, "y", 5.2f, "z", 5.2f, "Time", 0.15f, "delay", 0.3f));
		iTween.ScaleTo(leftSpiderWeb.gameObject, iTween.Hash("x", 5, "y", 5, "z", 5, "Time", 0.15f, "delay", 0.45f));
	}

	public virtual void ShakeRightWeb()
	{
		iTween.ScaleTo(rightSpiderWeb.gameObject, iTween.Hash("x", 1.6f, "y", 1.6f, "z", 1.6f, "Time", 0.15f));
		iTween.ScaleTo(rightSpiderWeb.gameObject, iTween.Hash("x", 1.412468f, "y", 1.412468f, "z", 1.412468f, "Time", 0.15f, "delay", 0.15f));
		iTween.ScaleTo(rightSpiderWeb.gameObject, iTween.Hash("x", 1.6f, "y", 1.6f, "z", 1.6f, "Time", 0.15f, "delay", 0.3f));
		iTween.ScaleTo(rightSpiderWeb.gameObject, iTween.Hash("x", 1.412468f, "y", 1.412468f, "z", 1.412468f, "Time", 0.15f, "delay", 0.45f));
	}

	public virtual void NULLHitObject()
	{
		waitingMessageObject.WaitingRestart();
		// Random.Range with int arguments excludes the upper bound, so any dialogFail index can be
		// picked.
		dialogFail[UnityEngine.Random.Range(0, dialogFail.Length)].SetActive(true);
		failSound.SetActive(true);
	}

	public virtual void DragObject(Transform t)
	{
	}

	public virtual void ActionObject(Transform t)
	{
		// Releasing a touch forgets the remembered object.
		hitObject = null;
	}

	public virtual void Success()
	{
		dialogSuccess[UnityEngine.Random.Range(0, dialogSuccess.Length)].SetActive(true);
		successSound.SetActive(true);
		successCount++;
		// With four dotLine entries, the fourth distinct match calls End.
		if (successCount >= dotLine.Length)
		{
			End();
		}
	}

	public virtual void nextGameScene()
	{
		Debug.Log("nextGameScene()");
		// game2 is enabled before game1 is disabled.
		game2.SetActive(true);
		Debug.Log("game2.SetActive(true)");
		game1.SetActive(false);
		Debug.Log("game1.SetActive(true)");
	}

	public virtual void End()
	{
		dialogEnd.SetActive(true);
		completeSound.SetActive(true);
	}

	public virtual void Main()
	{
	}
}
