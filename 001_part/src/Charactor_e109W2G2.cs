/*
 * Drives one customer through chained tweens: MoveIn walks along pathIn[2] into JumpIn, JumpIn
 * hops along pathIn[sitDownType] into EndJump, which shows the question, and JumpOut hops along
 * pathOut[sitDownType] into MoveOut, whose walk ends in isComplete. myState holds the stage as a
 * string that QuestionManager_e109W2G2 polls. eatingCount picks the current entry in myFood,
 * headFood, handFood and questionDialog.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class Charactor_e109W2G2 : MonoBehaviour
{
	public float jumpTime;
	public float moveTime;
	public float rotateTime;

	public GameObject parent;
	public QuestionManager_e109W2G2 questionManager;

	public string[] pathIn;
	public string[] pathOut;

	public Transform baseTransform;

	/// <summary>
	/// Values set here are Standby, MoveIn, Sitdown, MoveOut and Complete, and other classes
	/// compare against these exact strings.
	/// </summary>
	public string myState = "Standby";

	public string[] myFood;
	public GameObject myTable;

	public GameObject[] handFood;
	public GameObject[] headFood;

	public GameObject[] questionDialog;

	public GameObject speechBubble;
	public GameObject speechBubbleScleAnimation;

	public GameObject pork;
	public GameObject eatingAnimation;

	public int sitDownType;

	public GameObject actionMoveIn;
	public GameObject actionMoveOut;
	public GameObject actionIdle;

	/// <summary>
	/// Index into myFood, headFood, handFood and questionDialog; it grows only through
	/// AddEatingCount and must stay below those lengths while a question is shown.
	/// </summary>
	int eatingCount;

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{}

	public virtual void ActionQuestionStart()
	{
		actionMoveIn.SetActive(true);
	}

	public virtual void ReSet()
	{
		// Snaps back to the pose of baseTransform and clears myTable, so a table must be assigned
		// again before the next MoveIn.
		transform.position = baseTransform.position;
		transform.rotation = baseTransform.rotation;

		myTable = null;
	}

	/// <summary>
	/// Seconds before MoveIn turns the character to y 180, keyed by table name; for example Table03
	/// gives 5.5, and any other name gives 0.
	/// </summary>
	public virtual float Set_Delay_Time(string s){
		switch(s){
		case "Table01" :return 5.0f; break;
		case "Table02" :return 5.0f; break;
		case "Table03" :return 5.5f; break;
		case "Table04" :return 6.4f; break;
		default :return 0; break;
		}
	}

	public virtual void MoveIn()
	{
		// Reads myTable's name, so myTable must be set before this call.
		float myDelayTime = Set_Delay_Time(myTable.gameObject.name);

		SetState("MoveIn");

		iTween.MoveTo(gameObject, iTween.Hash("name", "move", "path", iTweenPath.GetPath(pathIn[2].ToString()), "time", moveTime, "delay", 0.0f, "easeType", iTween.EaseType.easeInQuad, "islocal", true, "oncomplete", "JumpIn", "oncompletetarget", gameObject));
		iTween.RotateTo(gameObject, iTween.Hash("y", 180, "easeType", iTween.EaseType.easeInQuad, "delay", myDelayTime, "time", rotateTime));
	}

	public virtual IEnumerator JumpIn()
	{
		// The hop is delayed by rotateTime so it starts once this turn to y 90 ends.
		iTween.RotateTo(gameObject, iTween.Hash("y", 90, "easeType", iTween.EaseType.linear, "delay", 0.0f, "time", rotateTime));
		iTween.MoveTo(gameObject, iTween.Hash("name", "jump", "path", iTweenPath.GetPath(pathIn[sitDownType].ToString()), "time", jumpTime, "delay", rotateTime, "easeType", iTween.EaseType.linear, "orienttopath", false, "islocal", true, "oncomplete", "EndJump", "oncompletetarget", gameObject));

		// Waits for the turn plus the hop before reporting Sitdown, matching the hop's delay and
		// duration.
		yield return new WaitForSeconds(rotateTime + jumpTime);

		SetState("Sitdown");
	}

	public virtual void EndJump()
	{
		iTween.RotateTo(gameObject, iTween.Hash("y", 180, "easeType", iTween.EaseType.linear, "delay", 0.0f, "time", rotateTime));

		actionIdle.SetActive(true);
		
		// The question shows half a second after the character settles.
		Invoke("QuestionAnimation", 0.5f);
	}

	public virtual void MoveOut()
	{
		iTween.RotateTo(gameObject, iTween.Hash("y", 0, "easeType", iTween.EaseType.linear, "delay", 0.0f, "time", rotateTime));
		iTween.MoveTo(gameObject, iTween.Hash("name", "move", "path", iTweenPath.GetPath(pathOut[2].ToString()), "time", moveTime, "delay", rotateTime, "easeType", iTween.EaseType.easeOutQuad, "islocal", true, "oncomplete", "isComplete", "oncompletetarget", gameObject));
		iTween.RotateTo(gameObject, iTween.Hash("y", 90, "easeType", iTween.EaseType.linear, "delay", 1.0f, "time", rotateTime));
	}

	public virtual void JumpOut()
	{
		SetState("MoveOut");

		// Frees the table before leaving; the hop that follows chains into MoveOut when it ends.
		myTable.SendMessage("ReSet");

		iTween.RotateTo(gameObject, iTween.Hash("y", 270, "easeType", iTween.EaseType.linear, "delay", 0.0f, "time", rotateTime));
		iTween.MoveTo(gameObject, iTween.Hash("name", "jump", "path", iTweenPath.GetPath(pathOut[sitDownType].ToString()), "time", jumpTime, "delay", rotateTime, "easeType", iTween.EaseType.linear, "orienttopath", false, "islocal", true, "oncomplete", "MoveOut", "oncompletetarget", gameObject));
	}

	public virtual void SetState(string s)
	{
		myState = s;
	}

	public virtual string GetState()
	{
		return myState.ToString();
	}

	public virtual void AddFoodName()
	{
		print("myTable = " + myTable.gameObject.name);
		print("myFood = " + myFood[eatingCount].ToString());

		myTable.SendMessage("SetMyFood", myFood[eatingCount].ToString());
	}

	public virtual string GetFood()
	{
		return myFood[eatingCount].ToString();
	}

	public virtual void QuestionAnimation()
	{
		pork.SetActive(true);
		questionDialog[eatingCount].SetActive(true);
	}

	public virtual void QuestionAnimationOFF()
	{
		speechBubble.SetActive(false);
		speechBubbleScleAnimation.SendMessage("StopAction");
		
		headFood[eatingCount].SetActive(false);
	}

	public virtual IEnumerator EatingAnimation()
	{
		// Hides the speech bubble and head food, waits 0.7 seconds to play the eating animation,
		// then after six seconds hides pork and turns on actionMoveOut.
		QuestionAnimationOFF();
		
		yield return new WaitForSeconds(0.7f);
		
		eatingAnimation.SetActive(true);

		yield return new WaitForSeconds(6);
		
		pork.SetActive(false);
		
		actionMoveOut.SetActive(true);
	}

	/// <summary>
	/// Only "Show" or "Hidden" do anything; both act on the entry for the current eatingCount.
	/// </summary>
	public virtual void SetHeadFood(string s)
	{
		switch(s.ToString())
		{
		case "Show":
			speechBubble.SetActive(true);
			speechBubbleScleAnimation.SendMessage("PlayAction");
			
			headFood[eatingCount].SetActive(true);
			break;
		case "Hidden":
			speechBubble.SetActive(false);
			speechBubbleScleAnimation.SendMessage("StopAction");
			
			headFood[eatingCount].SetActive(false);
			break;
		}
	}

	public virtual void SetPorkFood(string s)
	{
		switch(s.ToString()){
		case "Show":
			handFood[eatingCount].SetActive(true);
			break;
		case "Hidden":
			handFood[eatingCount].SetActive(false);
			break;
		}
	}

	public virtual void AddEatingCount()
	{
		eatingCount++;
	}

	public virtual void isComplete()
	{
		// Stops any tweens still running on this object before choosing the next state.
		iTween.Stop(this.gameObject);
		
		// With two foods, after two AddEatingCount calls eatingCount is 2 and the character is
		// Complete; with fewer it returns to Standby at its base pose and can be picked again.
		if(eatingCount >= myFood.Length)
		{
			SetState("Complete");

			questionManager.isComplete();
		}
		else
		{
			SetState("Standby");
			
			ReSet();
		}
	}
}
