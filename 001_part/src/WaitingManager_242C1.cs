/*
 * Shows a random idle message and walks a guide hand along the guide stars in index order, from
 * the requested star to the last one. PlayWaitingMessage places the hand on the first star.
 * MoveComplete then re-invokes itself every moveTime to tween the hand to the next star, until
 * moveIndex passes the star count and the hand hides.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class WaitingManager_242C1 : MonoBehaviour
{
	public GameObject[] waitingMessageDialog;

	public GameObject guideHand;

	public Transform guideStarParent;

	public float moveTime;

	private int moveIndex;

	private Transform startStarObject;

	private int guideStarCount;

	public WaitingManager_242C1()
	{
		moveTime = 0.3f;
	}

	public virtual void Start()
	{
		guideStarCount = guideStarParent.childCount;
	}

	public virtual void Update()
	{
	}

	public virtual void PlayWaitingMessage(int index)
	{
		if (index == 0)
		{
			// Index 0 is shown as star 1.
			index++;
		}
		waitingMessageDialog[UnityEngine.Random.Range(0, waitingMessageDialog.Length)].SetActive(true);
		moveIndex = index;
		bool flag = false;
		var enumerator = UnityRuntimeServices.GetEnumerator(guideStarParent);
		while (enumerator.MoveNext())
		{
			Transform iter = (Transform)enumerator.Current;
			if (iter.GetComponent<GuideStarItem_242C1>().GetIndex() == moveIndex)
			{
				guideHand.SetActive(true);
				guideHand.transform.position = iter.transform.position;
				UnityRuntimeServices.Update(enumerator, iter);
				moveIndex++;
				flag = true;
				break;
			}
		}
		if (flag)
		{
			MoveComplete();
		}
	}

	public virtual void MoveComplete()
	{
		// With 5 stars and a start at star 2, the hand moves to stars 3, 4 and 5, then hides once
		// moveIndex reaches 6.
		if (guideStarCount >= moveIndex)
		{
			var enumerator = UnityRuntimeServices.GetEnumerator(guideStarParent);
			while (enumerator.MoveNext())
			{
				Transform iter = (Transform)enumerator.Current;
				if (iter.GetComponent<GuideStarItem_242C1>().GetIndex() == moveIndex)
				{
					moveIndex++;
					iTween.MoveTo(guideHand.gameObject, iTween.Hash("position", iter.transform.position, "time", moveTime, "easeType", iTween.EaseType.linear));
					UnityRuntimeServices.Update(enumerator, iter);
					Invoke("MoveComplete", moveTime);
					break;
				}
			}
		}
		else
		{
			guideHand.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
