/*
 * Runs a drag-and-drop food-building game. Even values of completeCount are ice-cream stages and
 * odd values are sandwich stages. questionCountArray sets the items per stage, giving six stages.
 * HitObject remembers the dragged item, and DragObject previews a shadow at the next slot when the
 * item is within 0.15 of successPoint. ActionObject checks the released item's number against the
 * answer for stageStep. A correct item moves into the stage's makeObject, and the tray keeps a
 * clone. ItemMoveComplete bounces the stack and, once stageStep reaches the stage's count,
 * schedules a reset and the next CreateQuestion.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GameController_223C1 : MonoBehaviour
{
	public Touch_Controller touchController;

	public WaitingMessage waitingMessageObject;

	public IceCream_223C1 iceCreamObject;

	public Sandwich_223C1 sandwithObject;

	public Transform successPoint;

	public GameObject[] successDialog;

	public GameObject sandwithSuccessDialog;

	public GameObject iceCreamSuccessDialog;

	public GameObject levelSuccessDialog;

	public GameObject[] failDialog;

	public GameObject completeDialog;

	public GameObject[] makeObject;

	public GameObject createQusitionScene;

	public GameObject iceCreamShadow;

	public GameObject cheeseShadow;

	public GameObject lettuceShadow;

	public GameObject hamShadow;

	/// <summary>
	/// A UnityScript Array of boxed ints, read back through UnboxInt32 or parseInt of ToString.
	/// </summary>
	private Array questionCountArray;

	private int completeCount;

	private GameObject hitObject;

	/// <summary>
	/// The index of the next slot to fill in the current stage. It resets to 0 between stages.
	/// </summary>
	private int stageStep;

	public GameController_223C1()
	{
		questionCountArray = new Array(2, 2, 2, 3, 3, 3);
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void HitObject(Transform t)
	{
		hitObject = t.transform.gameObject;
		waitingMessageObject.WaitingRestart();
	}

	public virtual void DragObject(Transform t)
	{
		waitingMessageObject.WaitingStop();
		if (myDistance(hitObject.transform.position, successPoint.transform.position, 0.15f))
		{
			if (completeCount % 2 == 0)
			{
				iceCreamShadow.SetActive(true);
				iceCreamShadow.transform.position = iceCreamObject.GetPosition(stageStep);
			}
			else
			{
				// Instantiate appends "(Clone)" to names, so both forms are matched.
				string itemName = hitObject.name.ToString();
				if (itemName == "ham" || itemName == "ham(Clone)")
				{
					hamShadow.SetActive(true);
					hamShadow.transform.position = sandwithObject.GetPosition(stageStep);
				}
				else if (itemName == "cheese" || itemName == "cheese(Clone)")
				{
					cheeseShadow.SetActive(true);
					cheeseShadow.transform.position = sandwithObject.GetPosition(stageStep);
				}
				else if (itemName == "lettuce" || itemName == "lettuce(Clone)")
				{
					lettuceShadow.SetActive(true);
					lettuceShadow.transform.position = sandwithObject.GetPosition(stageStep);
				}
			}
		}
		else if (completeCount % 2 == 0)
		{
			iceCreamShadow.SetActive(false);
			// Leaving the radius hides the preview. The ice-cream shadow is also moved back to the
			// origin.
			iceCreamShadow.transform.position = new Vector3(0, 0, 0);
		}
		else
		{
			hamShadow.SetActive(false);
			cheeseShadow.SetActive(false);
			lettuceShadow.SetActive(false);
		}
	}

	public virtual void NULLHitObject()
	{
	}

	public virtual void ActionObject(Transform t)
	{
		waitingMessageObject.WaitingRestart();
		// All previews are hidden before judging, whatever the outcome.
		iceCreamShadow.SetActive(false);
		hamShadow.SetActive(false);
		cheeseShadow.SetActive(false);
		lettuceShadow.SetActive(false);
		if (myDistance(hitObject.transform.position, successPoint.transform.position, 0.15f))
		{
			Vector3 vector;
			if (completeCount % 2 == 0)
			{
				if (hitObject.gameObject.GetComponent<Item_223C1>().GetNumber() == iceCreamObject.GetGoodQuestion(stageStep))
				{
					// The post-increment reads the current slot and then advances. For example,
					// stageStep 0 targets slot 0 and becomes 1.
					vector = iceCreamObject.GetPosition(stageStep++);
					// The clone takes the item's base pose and parent, so the tray keeps a copy
					// while the original moves into the stack.
					GameObject gameObject = UnityEngine.Object.Instantiate(hitObject.gameObject, new Vector3(0, 0, 0), Quaternion.identity);
					gameObject.transform.position = hitObject.gameObject.GetComponent<Item_223C1>().GetBasePosition();
					gameObject.transform.localScale = hitObject.gameObject.GetComponent<Item_223C1>().GetBaseScale();
					gameObject.transform.localRotation = hitObject.gameObject.GetComponent<Item_223C1>().GetBaseRotation();
					gameObject.transform.parent = hitObject.gameObject.transform.parent;
					// Reparenting makes the item follow the stack's bounce and be hidden along
					// with it.
					hitObject.transform.parent = makeObject[completeCount].transform;
					hitObject.gameObject.GetComponent<Item_223C1>().MoveAndJumpPosition(vector);
					iceCreamSuccessDialog.SetActive(true);
					successDialog[UnityEngine.Random.Range(0, successDialog.Length)].SetActive(true);
				}
				else
				{
					// SendMessage asks every script on the item to handle ReturnBasePosition.
					hitObject.SendMessage("ReturnBasePosition");
					failDialog[UnityEngine.Random.Range(0, failDialog.Length)].SetActive(true);
				}
			}
			else if (hitObject.gameObject.GetComponent<Item_223C1>().GetNumber() == sandwithObject.GetGoodQuestion(stageStep))
			{
				vector = sandwithObject.GetPosition(stageStep++);
				GameObject gameObject2 = UnityEngine.Object.Instantiate(hitObject.gameObject, new Vector3(0, 0, 0), Quaternion.identity);
				gameObject2.transform.position = hitObject.gameObject.GetComponent<Item_223C1>().GetBasePosition();
				gameObject2.transform.localScale = hitObject.gameObject.GetComponent<Item_223C1>().GetBaseScale();
				gameObject2.transform.localRotation = hitObject.gameObject.GetComponent<Item_223C1>().GetBaseRotation();
				gameObject2.transform.parent = hitObject.gameObject.transform.parent;
				// The clone copies the name, so sandwich items keep a name the ingredient checks
				// recognise.
				gameObject2.name = hitObject.name;
				hitObject.transform.parent = makeObject[completeCount].transform;
				hitObject.gameObject.GetComponent<Item_223C1>().MoveAndJumpPosition(vector);
				string text = hitObject.name.ToString();
				if (text == "ham" || text == "ham(Clone)")
				{
					// Each sandwich ingredient takes its own scale once it is placed.
					hitObject.gameObject.GetComponent<Item_223C1>().SetScale(1.6f);
				}
				else if (text == "cheese" || text == "cheese(Clone)")
				{
					hitObject.gameObject.GetComponent<Item_223C1>().SetScale(2f);
				}
				else if (text == "lettuce" || text == "lettuce(Clone)")
				{
					hitObject.gameObject.GetComponent<Item_223C1>().SetScale(1.8f);
				}
				sandwithSuccessDialog.SetActive(true);
				successDialog[UnityEngine.Random.Range(0, successDialog.Length)].SetActive(true);
			}
			else
			{
				hitObject.SendMessage("ReturnBasePosition");
				failDialog[UnityEngine.Random.Range(0, failDialog.Length)].SetActive(true);
			}
		}
		else
		{
			hitObject.SendMessage("ReturnBasePosition");
			failDialog[UnityEngine.Random.Range(0, failDialog.Length)].SetActive(true);
		}
	}

	public virtual void CreateQuestion()
	{
		touchController.gameObject.SetActive(true);
		// questionCountArray holds six entries, so CreateQuestion calls End once completeCount
		// reaches 6.
		if (completeCount < questionCountArray.length)
		{
			if (completeCount % 2 == 0)
			{
				iceCreamObject.gameObject.SetActive(true);
				sandwithObject.gameObject.SetActive(false);
				// For example, completeCount 0 builds an ice cream of 2 items, and completeCount 3
				// builds a sandwich of 3.
				iceCreamObject.CreateQuestion(RuntimeServices.UnboxInt32(questionCountArray[completeCount]));
			}
			else
			{
				iceCreamObject.gameObject.SetActive(false);
				sandwithObject.gameObject.SetActive(true);
				sandwithObject.CreateQuestion(RuntimeServices.UnboxInt32(questionCountArray[completeCount]));
			}
			makeObject[completeCount].SetActive(true);
		}
		else
		{
			End();
		}
	}

	public virtual bool myDistance(Vector3 target1, Vector3 target2, float dis)
	{
		float num = Vector3.Distance(target1, target2);
		// Returns true when the distance is at most dis, and false only when it is strictly
		// greater.
		return (dis < num ? 0 : 1) != 0;
	}

	public virtual void ItemMoveComplete()
	{
		if (completeCount % 2 == 0)
		{
			// The ice-cream stack dips 0.03 on z and then returns, taking 0.1 seconds each way.
			iTween.MoveBy(makeObject[completeCount].transform.gameObject, iTween.Hash("z", -0.03f, "time", 0.1f, "easeType", iTween.EaseType.linear));
			iTween.MoveBy(makeObject[completeCount].transform.gameObject, iTween.Hash("z", 0.03f, "time", 0.1f, "delay", 0.1f, "easeType", iTween.EaseType.linear));
		}
		else
		{
			// The sandwich stack moves to absolute heights: y 0.55 and then back up to 0.58.
			iTween.MoveTo(makeObject[completeCount].transform.gameObject, iTween.Hash("y", 0.55f, "time", 0.1f, "easeType", iTween.EaseType.linear));
			iTween.MoveTo(makeObject[completeCount].transform.gameObject, iTween.Hash("y", 0.58f, "time", 0.1f, "delay", 0.1f, "easeType", iTween.EaseType.linear));
		}
		// The stage is complete once every slot is filled.
		if (stageStep >= UnityBuiltins.parseInt(questionCountArray[completeCount].ToString()))
		{
			touchController.gameObject.SetActive(false);
			// The ice-cream reset runs only for an even stage that is not the last. Every other
			// case takes the sandwich path.
			if (completeCount % 2 == 0 && completeCount < questionCountArray.length - 1)
			{
				Invoke("ReSetIceCream", 1f);
			}
			else
			{
				Invoke("ReSetSandwith", 1f);
				// If a BreadUP child exists, it moves to slot stageStep, which lies one slot past
				// the last filled one.
				Transform transform = makeObject[completeCount].transform.Find("BreadUP");
				if (transform != null)
				{
					Vector3 vector = sandwithObject.GetPosition(stageStep);
					iTween.MoveTo(transform.gameObject, iTween.Hash("position", vector, "time", 0.25f, "easeType", iTween.EaseType.linear));
				}
			}
			levelSuccessDialog.SetActive(true);
			// Runs at 1.1 seconds, after the 1-second reset has already incremented completeCount.
			Invoke("CreateQuestion", 1.1f);
		}
	}

	public virtual void ReSetIceCream()
	{
		iceCreamObject.ReSetDemoIceCream();
		stageStep = 0;
		completeCount++;
	}

	public virtual void ReSetSandwith()
	{
		// The last stage's object is kept across scene loads.
		if (completeCount == 5)
		{
			UnityEngine.Object.DontDestroyOnLoad(makeObject[completeCount].transform.gameObject);
		}
		// Earlier sandwiches are hidden and the demo is reset. The last sandwich stays visible.
		if (completeCount < questionCountArray.length - 1)
		{
			makeObject[completeCount].transform.gameObject.SetActive(false);
			sandwithObject.ReSetDemoSandwith();
		}
		stageStep = 0;
		completeCount++;
	}

	public virtual void End()
	{
		completeDialog.SetActive(true);
	}

	public virtual void Main()
	{
	}
}
