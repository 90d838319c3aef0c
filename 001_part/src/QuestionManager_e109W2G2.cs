/*
 * Starts customer requests on a repeating timer: each CreateQuestion call checks that at least
 * three tables are blank, that fewer than four characters are Complete and that someone is in
 * Standby, then seats one character and sends it ActionQuestionStart. bennyCharactor always goes
 * to bennyTable, while the others come from the Standby list that isStandby rebuilds and are
 * placed by SelectTable at a random blank notBennyTable. isComplete also ends the loop and shows
 * dialogEnd once four characters are Complete.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class QuestionManager_e109W2G2 : MonoBehaviour
{
	public GameObject bennyTable;
	public GameObject[] notBennyTable;
	
	public GameObject bennyCharactor;
	
	public float intervalTime;
	public GameObject[] notBennyCharactor;
	
	public GameObject dialogEnd;

	bool isActiveBennyLast = true;
	int questionCount;
	/// <summary>
	/// Rebuilt by isStandby on each call; CreateQuestion reads it straight after.
	/// </summary>
	Array arrStandbyModeCharactor = new Array();

	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{}

	public virtual void StartQuestion()
	{
		// The first call comes at once, then every intervalTime seconds.
		InvokeRepeating("CreateQuestion", 0.0f, intervalTime);
	}

	public virtual void StopQuestion()
	{
		// End runs only while the loop is still scheduled, so repeated calls do not show dialogEnd
		// again.
		if(IsInvoking ("CreateQuestion"))
		{
			CancelInvoke ("CreateQuestion");
			
			End();
		}
	}

	public virtual void CreateQuestion()
	{
		// No new request starts while more than one table is in use.
		if(!HasThreeBlankTables())
			return;

		if(isComplete())
			return;

		if(isNoneStandby())
			return;

		// Random.Range(0, 4) gives 0 to 3, so bennyCharactor is chosen in three of four rolls when
		// it is in Standby; otherwise a Standby character from notBennyCharactor is used.
		if(Random.Range(0, 4) != 0 && ((Charactor_e109W2G2)bennyCharactor.GetComponent(typeof(Charactor_e109W2G2))).GetState() == "Standby")
		{
			questionCount++;
			
			bennyTable.SendMessage("SetisBlankTable", false);
			
			bennyTable.SendMessage("SetMyCharacter", bennyCharactor.gameObject);
			
			bennyTable.SendMessage("SetConnectionCharacter");
			
			bennyCharactor.SendMessage("ActionQuestionStart");
		}
		else if(isStandby())
		{
			GameObject myGameObject = arrStandbyModeCharactor[Random.Range(0, arrStandbyModeCharactor.length)] as GameObject;
			
			if(myGameObject != null)
			{
				questionCount++;
				
				SelectTable(myGameObject);
				
				myGameObject.SendMessage("ActionQuestionStart");
			}
		}
	}

	public virtual bool HasThreeBlankTables()
	{
		int count = 0;

		if(((Table_e109W2G2)bennyTable.GetComponent(typeof(Table_e109W2G2))).GetisBlankTable())
			count++;

		foreach(GameObject ui in notBennyTable)
			if(((Table_e109W2G2)ui.GetComponent(typeof(Table_e109W2G2))).GetisBlankTable())
				count++;

		return count >= 3;
	}

	public virtual void SelectTable(GameObject go)
	{
		bool isBlank = true;
		bool isSelectTable = true;

		int selectNumber = 0;
		int loopCount = 0;

		// Retries random indices until a blank table is found; loopCount caps it at 101 tries,
		// after which no table is assigned.
		while(isSelectTable)
		{
			selectNumber = Random.Range(0, notBennyTable.Length);
			
			if(((Table_e109W2G2)notBennyTable[selectNumber].GetComponent(typeof(Table_e109W2G2))).GetisBlankTable() == isBlank)
			{
				notBennyTable[selectNumber].SendMessage("SetisBlankTable", false);
			
				notBennyTable[selectNumber].SendMessage("SetMyCharacter", go);
				
				notBennyTable[selectNumber].SendMessage("SetConnectionCharacter");
				
				isSelectTable = false;
			}
			
			if(loopCount++ >= 100)
				isSelectTable = false;
		}
	}

	public virtual bool isStandby()
	{
		int arrayLength = 0;
		
		arrStandbyModeCharactor.Clear();
		
		foreach(GameObject ui in notBennyCharactor)
		{
			if(((Charactor_e109W2G2)ui.GetComponent(typeof(Charactor_e109W2G2))).GetState() == "Standby")
			{
				arrayLength++;
				
				arrStandbyModeCharactor.Push(ui.gameObject);
			}
		}
		
		return arrayLength > 0;
	}

	public virtual bool isNoneStandby()
	{
		int arrayLength = 0;
		
		if(((Charactor_e109W2G2)bennyCharactor.GetComponent(typeof(Charactor_e109W2G2))).GetState() == "Standby")
			arrayLength++;
		
		foreach(GameObject ui in notBennyCharactor)
		{
			if(((Charactor_e109W2G2)ui.GetComponent(typeof(Charactor_e109W2G2))).GetState() == "Standby")
				arrayLength++;
		}
		
		return arrayLength <= 0;
	}

	public virtual bool isComplete()
	{
		int count = 0;
		
		if(((Charactor_e109W2G2)bennyCharactor.GetComponent(typeof(Charactor_e109W2G2))).GetState() == "Complete")
			count++;
		
		foreach(GameObject ui in notBennyCharactor)
		{
			if(((Charactor_e109W2G2)ui.GetComponent(typeof(Charactor_e109W2G2))).GetState() == "Complete")
				count++;
		}

		// Also stops the question loop as a side effect, so any caller checking this can end the
		// game.
		if(count >= 4)
		{
			StopQuestion();			
			return true;
		}
		
		return false;
	}

	public virtual void End()
	{
		dialogEnd.SetActive(true);
	}
}
