/*
 * Runs a round of five questions. ActionQuestion locks touch, refills the timer, brings out the
 * stars, places the correct card (id equal to iter) and a random distractor, and plays the
 * question dialog. SelecedCard judges a tap: a match adds a heart, a check mark and success
 * effects; a miss goes through the game controller, and the correct card is then revealed
 * automatically. iter is the current question index and goes up on success, failure and time over,
 * so code that runs after an answer uses iter - 1. GameTurn_quiz111 flips after each full round;
 * on turn 1 each question uses the opposite type from the one stored on turn 0.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dialogArray_quiz111
{
	public GameObject[] dialogData;
}

[System.Serializable]
public class touchDialogArray_quiz111
{
	public GameObject[] dialogData;
}

public class QuestionManager_quiz111 : MonoBehaviour
{
	public GameController_quiz111 gc;
	public TimeManager_quiz111 tm;
	public HeartIconManager_quiz111 heartMng;
	public Star_quiz111[] stars;
	public Card_quiz111[] cards;
	public Transform[] cardActivePos;
	public Transform[] successCardMoveLeftPos;
	public Transform[] successCardMoveRightPos;
	/// <summary>
	/// Slot 0 always holds the correct card and slot 1 the distractor.
	/// </summary>
	private GameObject[] ActiveCard = new GameObject[2];
	private int good;
	private int bad;

	public dialogArray_quiz111[] questionDialog;
	public touchDialogArray_quiz111[] touchDialog;
	public GameObject[] successDialog;
	public GameObject goodAnswerDialog;
	public GameObject[] nextDialog;
	public GameObject[] failDialog;
	public GameObject endDialog;
	public GameObject timeOverFailDialog;

	public GameObject[] successEffect;

	public GameObject questionStartSound;
	public GameObject questionEndSound;
	public GameObject successSound;
	public GameObject failSound;
	public GameObject endSound;

	private GameObject SelectedCard;
	private int iter;
	private int questionIter;
	private bool attentionTimer;
	private int questionType;
	private int TOTALQUESTIONNUMBER = 5;
	/// <summary>
	/// There is one PlayerPrefs key per question, with a fixed size of 5 to match
	/// TOTALQUESTIONNUMBER.
	/// </summary>
	string[] dataName = new string[5];

	void Start ()
	{
		Init ();
	}
	
	void Update ()
	{
	}

	private void Init ()
	{
		iter = 0;
		questionIter = 0;
		attentionTimer = false;

		for (int i = 0; i < TOTALQUESTIONNUMBER; i++) {
			dataName [i] = "QuestionType_quiz111_" + i;
		}
	}

	public void ActionQuestion ()
	{
		// The total is saved before anything else happens for the question.
		PlayerPrefs.SetInt ("TotalQuestionCount_quiz111", ++questionIter);
		print ("====questionIter = " + questionIter);

		gc.DisableTouch ();
		tm.RefillTimeBar ();
		ShowStar (iter);
		ShowCard (iter);
		PlayDialog ("FirstQuestion");

		questionStartSound.SetActive (true);

	}

	public void ReActionQuestion ()
	{
		PlayDialog ("SecondQuestion");
	}

	public void ShowStar (int i)
	{
		foreach (Star_quiz111 go in stars) {
			if (go.GetID () <= i) {
				go.MoveToActivePos ();
			}
		}
	}

	public void ShowCard (int i)
	{
		bool b = false;
		// good is 0 or 1 and picks the screen slot for the correct card; bad is the other slot.
		// With good = 1, the correct card goes to cardActivePos[1] and the distractor to
		// cardActivePos[0].
		good = Random.Range (0, 2);
		bad = 1 - good;

		int r = 0;

		// The loop rerolls until r differs from i. r is an array position, while the correct card
		// is found by id, so the two cards differ only when each card's position matches its id.
		while (!b) {
			r = Random.Range (0, TOTALQUESTIONNUMBER);
			if (r != i) {
				b = true;
			}
		}

		foreach (Card_quiz111 go in cards) {
			if (go.GetID () == i) {
				go.MoveToActivePos (cardActivePos [good]);
				ActiveCard [0] = go.gameObject;
			}
		}

		cards [r].MoveToActivePos (cardActivePos [bad]);
		ActiveCard [1] = cards [r].gameObject;
	}

	public void StartZoomCard ()
	{
		// Once the timer has reached the second prompt, the pulse is no longer started.
		if (!attentionTimer) {
			ActiveCard [0].SendMessage ("ScaleUp");
			ActiveCard [1].SendMessage ("ScaleUp");
		}
	}

	public void StopZoomCard ()
	{
		ActiveCard [0].SendMessage ("ScaleNormalFix");
		ActiveCard [1].SendMessage ("ScaleNormalFix");
	}

	public void PlayDialog (string s)
	{
		switch (s) {
		case "FirstQuestion":
			// On turn 0, a random type (0 or 1) is chosen and saved under this question's key. On
			// other turns the saved type is flipped, so type 0 becomes 1 and 1 becomes 0.
			if (PlayerPrefs.GetInt("GameTurn_quiz111") == 0) {
				questionType = Random.Range(0, 2);
				PlayerPrefs.SetInt(dataName[iter], questionType);
			}
			else {
				if(PlayerPrefs.GetInt(dataName[iter]) == 0) questionType = 1;
				else questionType = 0;
			}

			questionDialog [iter].dialogData [questionType].SetActive (true);
			break;
		case "SecondQuestion":
			// The repeat reuses the questionType already chosen for this question.
			questionDialog [iter].dialogData [questionType].SetActive (true);
			break;
		}
	}

	void SuccessDialog ()
	{
		successDialog [Random.Range (0, successDialog.Length)].SetActive (true);
	}

	void FailDialog ()
	{
		failDialog [Random.Range (0, failDialog.Length)].SetActive (true);
	}

	void AttentionDialog ()
	{
		AutoSuccessCard ();
	}

	public void SuccessEffect ()
	{
		// A copy of the effect is spawned on the correct card's side, chosen by good, and
		// activated.
		GameObject effObj = Instantiate (successEffect [good].gameObject, successEffect [good].transform.position, successEffect [good].transform.rotation);
		effObj.SetActive (true);
	}

	public void TimeOverFail ()
	{
		// A time over still moves on to the next question.
		iter++;
		timeOverFailDialog.SetActive (true);
	}

	public IEnumerator SelectedFail ()
	{
		// The fail dialog appears after 0.5 s. AttentionDialog follows 1.5 s later and reveals the
		// correct card.
		yield return new WaitForSeconds (0.5f);
		failDialog [Random.Range (0, failDialog.Length)].SetActive (true);
		this.Invoke ("AttentionDialog", 1.5f);

	}

	public void NextQuestion ()
	{
		// If questions remain, a random "next" dialog is shown. Otherwise the end dialog is shown
		// and GameTurn is toggled between 0 and 1.
		if (iter < TOTALQUESTIONNUMBER) {
			nextDialog [Random.Range (0, nextDialog.Length)].SetActive (true);
		} else {
			endDialog.SetActive (true);
			if(PlayerPrefs.GetInt("GameTurn_quiz111") == 0) {
				PlayerPrefs.SetInt("GameTurn_quiz111", 1);
			}
			else {
				PlayerPrefs.SetInt("GameTurn_quiz111", 0);
			}
		}
	}

	// 정답일 경우 해당 별 이동
	public void SuccessMoveStar ()
	{
		int i = 0;
		// This is called after iter has gone up, so it moves stars 0 to iter - 1, including the
		// current one, to the left or right row that matches the correct card's side.
		for (; i < iter; i++) {
			switch (good) {
			case 0:
				stars [i].SendMessage ("MoveToActivePos", successCardMoveLeftPos [i]);
				break;
			case 1:
				stars [i].SendMessage ("MoveToActivePos", successCardMoveRightPos [i]);
				break;
			}
		}
	}

	public void SelecedCard (GameObject go)
	{
		// Touch is closed again at once, so a second tap during the outcome is ignored.
		if (!gc.GetTouchState ())
			return;
		
		gc.DisableTouch ();
		SelectedCard = go;
		tm.DontStartTimerSet ();

		tm.SendMessage ("MoveOutClock", SendMessageOptions.DontRequireReceiver);
		StopZoomCard ();

		// iter is compared before it goes up; AddHeartIcon receives the current question index.
		if (iter == go.GetComponent<Card_quiz111> ().GetID ()) {

			print ("===== success =====");
			SelectedCard.SendMessage ("ScaleUpFix");
			heartMng.AddHeartIcon (iter++);
			SelectedCard.SendMessage ("ShowCheckUI", true);
			tm.StopTimer ();
			// After the post-increment, iter - 1 is the question that was just answered.
			touchDialog [iter - 1].dialogData [questionType].SetActive (true);
			successSound.SetActive (true);
			SuccessMoveStar ();
			SuccessDialog ();
			SuccessEffect ();
		} else {

			print ("===== fail =====");
			// iter also goes up on a miss, so AutoSuccessCard and PlayGoodAnswerNumber use iter -
			// 1.
			iter++;
			tm.StopTimer ();
			failSound.SetActive (true);
			TouchNumberSoundPlay (go);
			SelectedCard.SendMessage ("ShakeActionStart", SendMessageOptions.DontRequireReceiver);
			gc.SelectedFail ();
		}
	}

	void TouchNumberSoundPlay (GameObject go)
	{
		int num = go.GetComponent<Card_quiz111> ().GetID ();
		// The dialog played belongs to the tapped card's id, not to the correct answer.
		touchDialog [num].dialogData [questionType].SetActive (true);
	}

	void AutoSuccessCard ()
	{
		foreach (Card_quiz111 go in cards) {
			// iter - 1 is the question that was just missed.
			if (iter - 1 == go.GetID ()) {
				go.ShowCheckUI (true);
				go.ScaleUpFix ();
			}
		}
			
		successSound.SetActive (true);
		SuccessMoveStar ();
		SuccessEffect ();
		goodAnswerDialog.SetActive (true);
	}

	public IEnumerator PlayGoodAnswerNumber ()
	{
		yield return new WaitForSeconds (0.5f);
		touchDialog [iter - 1].dialogData [questionType].SetActive (true);
	}

	public void SetAttentionTimer (bool b)
	{
		attentionTimer = b;
	}

	/// <summary>
	/// This plays the end sound and sends all cards and the answered stars home. NextQuestion runs
	/// 1 s later.
	/// </summary>
	void ReSet ()
	{
		questionEndSound.SetActive (true);
		StopZoomCard ();

		foreach (Card_quiz111 go in cards) {
			go.MoveToBasePos ();
		}

		int i = 0;
		for (; i < iter; i++) {
			stars [i].MoveToCardBasePos ();
		}

		this.Invoke ("NextQuestion", 1.0f);
	}
}
