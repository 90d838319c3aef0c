/*
 * Runs the card quiz: each question puts the card whose ID equals starIter and one random decoy
 * into two slots, starts a timer, and waits for a pick or a timeout. A pick is confirmed through
 * ShakeDevice_Debug, which dispatches on nextAction to Result, the next question dialog, or the
 * heart ending. Each outcome saves 1 or 0 under "SuccessCount_With111_" plus iter and advances
 * iter. ReSet then returns cards and stars, and NextQuestion offers the next question or the
 * result dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestionManager_with111 : MonoBehaviour {
	public GameController_with111 gc;
	public TimeManager_with111 tm;
	public HeartIconManager_with111 heartMng;
	public Star_with111[] stars;
	public Card_with111[] cards;
	public Transform[] cardActivePos;
	public Transform[] successCardMoveLeftPos;
	public Transform[] successCardMoveRightPos;
	/// <summary>
	/// ShowCard puts the correct card in slot 0 and the decoy in slot 1; Result relies on that
	/// order.
	/// </summary>
	public GameObject[] ActiveCard = new GameObject[2]; 
	/// <summary>
	/// good is the cardActivePos slot (0 or 1) of the correct card, and bad is always the other
	/// slot.
	/// </summary>
	private int good;
	private int bad;
	public GameObject[] questionDialog;
	public GameObject[] dialogUI;
	public GameObject[] targetDialogUI;
	private GameObject nowDialog;

	public GameObject nextDialog;
	public GameObject nextButton;
	public GameObject failDialog;
	public GameObject endDialog;
	public GameObject viewResultDialog;
	public GameObject end4Dialog;
	public GameObject pauseDialog;
	public GameObject goodAnswerDialog;
	public GameObject badAnswerDialog;
	public GameObject[] successEffect;
	public GameObject[] getHeart;
	public Transform[] getHeartPosition;
	public GameObject GetHeartAnimaiton;
	public GameObject questionStartSound;
	public GameObject questionEndSound;
	public GameObject successSound;
	public GameObject[] ShakeStarScene;
	public GameObject failSound;
	public GameObject endSound;
	
	private GameObject SelectedCard;

	/// <summary>
	/// Index of the current question; it keys the PlayerPrefs entry and picks the questionDialog,
	/// targetDialogUI and getHeart entries.
	/// </summary>
	private int iter;
	/// <summary>
	/// ID of the card that counts as correct; stars with IDs up to this value are shown and moved.
	/// </summary>
	private int starIter;
	public GameObject[] eff;

	private bool attentionTimer;
	private bool isPause;
	private string nextAction;
	private int shakeCount;
	private static Dictionary<string, int> bpk;
	// Use this for initialization
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
		if(isPause) ShakeDevice();
	}
	void Init()
	{
		iter = 0;
		starIter = 0;
		attentionTimer = false;
		nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
	}
	public void ActionQuestion()
	{
		gc.DisableTouch ();
		tm.StartTimerCount10();
		ShowCard(starIter);
		ShowStar();
		PlayDialog();
		questionStartSound.SetActive(true);
	}
	public void AddStar()
	{
		starIter++;
	}
	public void ShowStar()
	{
		foreach(Star_with111 star in stars)
		{
			if(star.GetID() <= starIter)
				star.MoveToActivePos();
		}
	}
	public void ShowCard(int i)
	{
		bool isNeg = false;
		// Example: good = 1 puts the correct card at cardActivePos[1] and the decoy at
		// cardActivePos[0].
		good = Random.Range(0,2);
		bad = 1 - good;
		int negPos = 0;
		// Rerolls until the decoy index differs from i, so cards needs at least two entries for
		// this loop to end.
		while(!isNeg)
		{
			negPos = Random.Range(0,cards.Length);
			if(negPos != i)
				isNeg = true;
		}
		foreach(Card_with111 card in cards)
		{
			if(card.GetID() == i)
			{
				card.MoveToActivePos(cardActivePos[good]);
				ActiveCard[0] = card.gameObject;
			}
		}
		cards[negPos].MoveToActivePos(cardActivePos[bad]);
		ActiveCard[1] = cards[negPos].gameObject;
	}
	public void StartZoomCard()
	{
		if(!attentionTimer)
		{
			ActiveCard[0].SendMessage("ScaleUp");
			ActiveCard[1].SendMessage("ScaleUp");
		}
	}
	public void StopZoomCard()
	{
		ActiveCard[0].SendMessage("ScaleNormalFix");
		ActiveCard[1].SendMessage("ScaleNormalFix");
	}
	public void PlayDialog()
	{
		print("========PlayDialog=========");
		AllDisableDialog();
		questionDialog[iter].SetActive(true);
	}
	void PauseDialog()
	{
		AllDisableDialog();
		pauseDialog.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		SetNowDialog(pauseDialog.gameObject);
	}
	void GoodDialog()
	{
		AllDisableDialog();
		goodAnswerDialog.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
	}
	void BadDialog()
	{
		AllDisableDialog();
		badAnswerDialog.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
	}
	void FailDialog()
	{
		AllDisableDialog();
		failDialog.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
	}
	void AttentionDialog()
	{
		AutoSuccessCard();
	}
	public void SuccessEffect()
	{
		GameObject effect = Instantiate(successEffect[good].gameObject, successEffect[good].transform.position, successEffect[good].transform.rotation);
		effect.SetActive(true);
	}
	public void TimeOverFail()
	{
		string key = "SuccessCount_With111_" + iter;
		// A timeout counts as a miss: 0 is saved and iter advances, as for a wrong pick.
		PlayerPrefs.SetInt(key, 0);
		SetNextActionString("nextScene");
		iter++;
		tm.StopTimer();
		Invoke("ReSet", 0.5f);
	}
	public void SelectedFail()
	{
		Invoke("AttentionDialog",1.5f);
	}
	public void NextQuestion()
	{
		print("====NextQuestion====");
		// nextAction is "nextScene" here (set by Result or TimeOverFail), so confirming this
		// dialog replays PlayDialog for the new iter.
		if(iter < questionDialog.Length )
		{
			AllDisableDialog();
			nextDialog.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
			SetNowDialog(nextDialog.gameObject);
			SetEnableShakeListener();
		}
		else
		{
			AllDisableDialog();
			viewResultDialog.SetActive(true);
		}
	}
	public void SuccessMoveStar()
	{
		int i = 0;
		// Inclusive bound: stars 0 through starIter move, so stars and both position arrays need
		// starIter + 1 entries; stars go left for slot 0, right for slot 1.
		for(i = 0; i <= starIter; i++)
		{
			switch(good)
			{
			case 0 :
				stars[i].SendMessage("MoveToActivePos",successCardMoveLeftPos[i]);
				break;
			case 1 :
				stars[i].SendMessage("MoveToActivePos",successCardMoveRightPos[i]);
				break;
			}
		}
	}
	public void SelecedCard(GameObject go)
	{
		// Touch is turned off right after passing this check, so a second pick is ignored until
		// touch is turned back on.
		if(!gc.GetTouchState())
			return;
		gc.DisableTouch ();
		SetEnableShakeListener();
		SetNextActionString("result");
		SelectedCard = go;
		tm.StopTimer();
		// Stops the blinking hint so it cannot fade the target dialog after the pick.
		CancelInvoke("dialogOn"); CancelInvoke("dialogOff");
		StopZoomCard();
		SelectedCard.SendMessage("ScaleUpFix");
		PauseDialog();
	}
	public void SetEnableShakeListener()
	{
		isPause = true;
		nextButton.GetComponent<UnityEngine.UI.Button>().interactable = isPause;
	}
	public void ShakeDevice()
	{
	}
	
	public void ShakeDevice_Debug()//디바이스 흔들림 감지시 수행할 function
	{
		isPause = false;
		nextButton.GetComponent<UnityEngine.UI.Button>().interactable = isPause;
		// The next button is disabled before dispatching, so it cannot fire again until
		// SetEnableShakeListener reopens it.
		switch (GetNextActionString())
		{
		case "nextScene":
			PlayDialog();
			break;
		case "result":
			Result();
			break;
		case "viewGetHeart":
			ViewGetHeart();
			break;
		}
	}
	public void SetNextActionString(string s)
	{
		nextAction = s;
	}
	public string GetNextActionString()
	{
		return nextAction;
	}
	
	public void AutoPlay()//결과보는 씬으로 넘겨주기 전에 PlayerPrefs 에 값을 임의로 배정하고 결과보는 씬으로 넘김
	{
		string key = "SuccessCount_With111_";
		int cnt = 0;
		// Fills each question index from iter up to 9 so the result scene finds consecutive keys;
		// Random.Range(0,3) gives 0, 1 or 2, and 2 is clamped to 1, so a success comes two times
		// in three.
		while(iter < 10)
		{
			key = "SuccessCount_With111_" + iter++;
			cnt = Random.Range(0,3);
			if(cnt > 1)
				cnt = 1;
			PlayerPrefs.SetInt(key,cnt);
		}
		Application.LoadLevel("with111_end2");
	}
	void Result()
	{
		string key = "SuccessCount_With111_" + iter;
		SetNextActionString("nextScene");
		// A pick is right when the card's ID equals starIter, the same test ShowCard used to place
		// the correct card.
		if(starIter == SelectedCard.GetComponent<Card_with111>().GetID())
		{
			PlayerPrefs.SetInt(key, 1);
			tm.StopTimer();
			GetHeartAnimaiton.SendMessage("StartAction");
			successSound.SetActive(true);
			SuccessMoveStar();
			GoodDialog();
			SuccessEffect();
			getHeart[iter].SetActive(true);
			// The heart uses the current iter, and iter is advanced in this same call.
			getHeart[iter++].SendMessage("SetTargetPosition",getHeartPosition[starIter]);
			Invoke("ReSet", 2f);
		}
		else
		{
			PlayerPrefs.SetInt(key,0);
			iter++;
			tm.StopTimer();
			failSound.SetActive(true);
			// Enlarges the correct card in slot 0 and resets the decoy, so the right answer is
			// shown.
			ActiveCard[0].SendMessage("ScaleUp");
			ActiveCard[1].SendMessage("ScaleNormalFix");
			gc.SelectedFail();
			BadDialog();
			Invoke("ReSet", 3f);
		}
	}
	void AutoSuccessCard()
	{
		foreach(GameObject go in ActiveCard)
		{
			if(starIter == go.GetComponent<Card_with111>().GetID())
			{
				go.SendMessage("ScaleUpFix");
			}
		}
		successSound.SetActive(true);
		SuccessMoveStar();
		SuccessEffect();
	}
	public void SetAttentionTimer(bool b)
	{
		attentionTimer = b;
	}
	void ReSet()
	{
		print ("=======ReSet=======");
		questionEndSound.SetActive(true);
		StopZoomCard();

		AllDisableDialog();
		foreach(Card_with111 card in cards)
		{
			card.MoveToBasePos();
		}
		int i = 0;
		// Each star's return tween ends in Init, which snaps it to BasePos.
		for(i = 0; i <= starIter; i++)
		{
			stars[i].MoveToCardBasePos();
		}
		Invoke("NextQuestion",1f);
	}
	void AllDisableDialog()
	{
		foreach(GameObject go in dialogUI)
		{
			go.SendMessage("ReSetAlpha",SendMessageOptions.DontRequireReceiver);
		}
		// Only a dialog registered through SetNowDialog gets FadeOut; dialogUI entries only get
		// ReSetAlpha.
		if(nowDialog != null)
		{
			nowDialog.SendMessage("FadeOut",SendMessageOptions.DontRequireReceiver);
			nowDialog = null;
		}
	}
	public void ViewGetHeart()
	{
		foreach(GameObject go in getHeart)
		{
			if(go.activeSelf)
				go.SendMessage("MoveToActivePos");
		}
		AllDisableDialog();
		end4Dialog.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		SetNowDialog(end4Dialog.gameObject);
		endSound.SetActive(true);
		EndEffect();
		// SetNowDialog has just registered end4Dialog, so this call fades it out again before
		// endDialog is shown.
		AllDisableDialog();
		endDialog.SetActive(true);
	}
	public void Over10()
	{
		// Starts a 1 s fade-out, fade-in cycle on targetDialogUI[iter], because dialogOff and
		// dialogOn each schedule the other.
		dialogOff();
	}
	public void Over5()
	{
		if(IsInvoking("dialogOn")) CancelInvoke("dialogOn");
		if(IsInvoking("dialogOff")) CancelInvoke("dialogOff");
		// Both halves of the blink cycle are cancelled before the timeout is recorded, since each
		// one reschedules the other.
		TimeOverFail();
	}
	void dialogOn()
	{
		targetDialogUI[iter].SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		Invoke("dialogOff", 1f);
	}
	void dialogOff()
	{
		targetDialogUI[iter].SendMessage("FadeOut",SendMessageOptions.DontRequireReceiver);
		Invoke("dialogOn", 1f);
	}
	public void EndEffect()
	{
		foreach(GameObject go in eff)
		{
			GameObject effect = Instantiate(go.gameObject, go.transform.position, go.transform.rotation);
			effect.SetActive(true);
		}
	}
	public void SetNowDialog(GameObject go)
	{
		nowDialog = go;
	}
	public GameObject GetNowDialog()
	{
		return nowDialog;
	}
}
