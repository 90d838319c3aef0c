/*
 * Runs a round of six questions. While oxQuiz is off, each question shows two cards from
 * questionCards: the card with ID 0 is correct, and it is paired with another card picked at
 * random. From the fourth question on, NextQuestion turns oxQuiz on, and two shared ox cards are
 * used; oxRightNums gives the correct ID for each. iter counts the questions answered and indexes
 * the per-question data, while oxTurn counts the ox rounds. questionType picks one of two image
 * and dialog variants. On a pass where GameTurn is 0 it is random and saved; on the next pass the
 * opposite variant is shown, and GameTurn toggles after the last question.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Wrapper classes let Unity's inspector serialize nested arrays, one element per question or ox
/// round.
/// </summary>
[System.Serializable]
public class QuizObjArray_quiz106{
	public Card_quiz106[] cards;
}

[System.Serializable]
public class OXQuizObjArray_quiz106{
	public GameObject[] objs;
}

[System.Serializable]
public class OXRightNum_quiz106{
	public int[] nums;
}

[System.Serializable]
public class CheckDialog_quiz106{
	public GameObject[] dialogs;
}

public class QuestionManager_quiz106 : MonoBehaviour {

	public GameController_quiz106 gc;
	public TimeManager_quiz106 tm;

	public QuizObjArray_quiz106[] questionCards;

	public Card_quiz106[] oxCard;
	public OXQuizObjArray_quiz106[] oxQuizObjs;
	public OXRightNum_quiz106[] oxRightNums;

	public Transform[] cardActivePos;

	public Transform[] successCardMoveLeftPos;
	public Transform[] successCardMoveRightPos;

	/// <summary>
	/// Holds the two cards now on screen; in normal mode slot 0 is the correct card, and the zoom
	/// messages go to both slots.
	/// </summary>
	private GameObject[] ActiveCard = new GameObject[2];
	private GameObject SelectedCard;

	private int good;
	private int bad;

	/// <summary>
	/// Number of questions already answered; it is advanced on a tap and on a time-out, so ReSet
	/// and AutoSuccessCard read index iter - 1.
	/// </summary>
	private int iter;
	private int questionIter;

	public dialogArray_quiz111[] questionDialog;
	public GameObject[] successDialog;
	public GameObject[] successDialog_ox;
	public CheckDialog_quiz106[] successChecks;
	public GameObject goodAnswerDialog;
	public GameObject[] nextDialog;
	public GameObject[] failDialog;
	public GameObject[] failDialog_ox;
	public CheckDialog_quiz106[] failChecks;
	public GameObject endDialog;
	public GameObject timeOverFailDialog;

	public GameObject[] successEffect;

	private int TOTALQUESTIONNUMBER = 3;

	/// <summary>
	/// Value of iter at which the whole round ends; it is not a count of ox questions, because
	/// iters 3 to 5 are the three ox questions.
	/// </summary>
	private int TOTALOXNUMBER = 6;
	public int oxTurn;

	private bool attentionTimer;

	public bool oxQuiz;

	public GameObject questionStartSound;
	public GameObject questionEndSound;

	public GameObject successSound;
	public GameObject failSound;
	public GameObject endSound;

	public int questionType;

	/// <summary>
	/// One PlayerPrefs key per question, holding the variant that was shown so the next pass can
	/// flip it.
	/// </summary>
	private string[] dataName = new string[6];

	void Start () {
		Init ();
	}

	void Update () {
	
	}

	private void Init(){
		iter = 0;
		questionIter = 0;
		attentionTimer = false;
		for(int i = 0; i < dataName.Length; i++){
			dataName [i] = "QuestionType_quiz106_"+i;
		}
	}

	public void ActionQuestion(){
		// The += inside the call stores the new count, so the first question saves 1.
		PlayerPrefs.SetInt ("TotalQuestionCount_quiz106",questionIter+=1);
		gc.DisableTouch ();
		tm.RefillTimeBar ();		
		if(PlayerPrefs.GetInt("GameTurn_quiz106") != 0){
			// A saved 0 gives variant 1, and any other saved value gives 0, so each question
			// switches to the other variant on alternate passes.
			if(PlayerPrefs.GetInt(dataName[iter]) == 0){
				questionType = 1;
			}
			else{
				questionType = 0;
			}
		}
		else{
			//é †ç•ªç®¡ç†ã§ãã¾ã›ã‚“ã®ã§ã€ãƒ‡ãƒ¼ã‚¿ãƒ™ãƒ¼ã‚¹ãŒå¤šã„ã¨ãã¯ä»•æ§˜å¤‰æ›´
			questionType = Random.Range(0,2);
			PlayerPrefs.SetInt(dataName[iter],questionType);
		}
		//æ¡ä»¶å¦ç†
		if ( false == oxQuiz ) {
			ShowCard (0);
		}
		else{
			oxQuizObjs [oxTurn].objs[questionType].SetActive (true);
			ShowCardOX (0);
		}
		PlayDialog ("FirstQuestion");
		questionStartSound.SetActive (true);
	}

	public void ReActionQuestion(){
		PlayDialog ("SecondQuestion");
	}

	/// <summary>
	/// i is the ID of the correct card. good, 0 or 1 at random, picks its screen slot, and bad is
	/// the other slot. The loop redraws r from 0 to 2 until it differs from i; for example, i = 0
	/// gives r = 1 or 2. r is then used as an array index, while the correct card is found by its
	/// ID.
	/// </summary>
	public void ShowCard(int i){
		bool flag = false;
		good = Random.Range (0,2);
		bad = 1 - good;
		int r = 0 ;
		while(!flag){
			r = Random.Range (0,TOTALQUESTIONNUMBER);
			if(r != i){
				flag = true;
			}
		}

		foreach(Card_quiz106 card in questionCards[iter].cards){
			if(card.GetID() == i){
				card.image[questionType].SetActive(true);
				card.MoveToActivePos(cardActivePos[good]);
				ActiveCard[0] = card.gameObject;
			}
		}
		questionCards[iter].cards[r].image[questionType].SetActive(true);
		questionCards[iter].cards[r].MoveToActivePos(cardActivePos[bad]);
		ActiveCard[1] = questionCards[iter].cards[r].gameObject;
	}

	public void ShowCardOX(int i){
		// Here good is the correct ox card's ID. Ox card j always sits at slot j, so good also
		// gives the screen slot that SuccessEffect uses.
		good = oxRightNums [oxTurn].nums[questionType];
		bad = 1 - good;
		for(int j = 0; j < 2; j++){
			oxCard[j].MoveToActivePos(cardActivePos[j]);
			ActiveCard[j] = oxCard[j].gameObject;
		}
	}

	public void StartZoomCard(){
		// Once the question has been asked again (attentionTimer set), the cards are no longer
		// zoomed.
		if (!attentionTimer) {
			ActiveCard [0].SendMessage ("ScaleUp");
			ActiveCard [1].SendMessage ("ScaleUp");
		}
	}

	public void StopZoomCard(){
		ActiveCard [0].SendMessage ("ScaleNormalFix");
		ActiveCard [1].SendMessage ("ScaleNormalFix");
	}

	public void PlayDialog(string s){ 
		switch (s) {
		case "FirstQuestion":
			questionDialog[iter].dialogData[questionType].SetActive (true);
			break;
		case "SecondQuestion":
			questionDialog[iter].dialogData[questionType].SetActive(true);
			break;
		}
	}

	private void SuccessDialog(){
		if ( false == oxQuiz) {
			successDialog [Random.Range (0, successDialog.Length)].SetActive (true);
		} else {
			successDialog_ox [Random.Range (0, successDialog_ox.Length)].SetActive (true);
		}
	}

	private void SuccessCheckDialog(){
		successChecks [oxTurn].dialogs [questionType].SetActive (true);
	}

	private void FailDialog(){
		if(! oxQuiz){
			failDialog[Random.Range(0,failDialog.Length)].SetActive(true);
		}
		else{
			failDialog_ox[Random.Range(0,failDialog_ox.Length)].SetActive(true);
		}
	}

	private void FailCheckDialog(){
		failChecks [oxTurn].dialogs [questionType].SetActive (true);
	}

	private void AttentionDialog(){
		AutoSuccessCard ();
	}

	public void SuccessEffect(){
		// Makes an active copy of the effect for the correct slot at that effect's pose, so the
		// template object is not changed.
		GameObject go = Instantiate (successEffect [good].gameObject,successEffect[good].transform.position,successEffect[good].transform.rotation);
		go.SetActive (true);
	}

	//æ™‚é–“åˆ‡ã‚Œ
	public void TimeOverFail(){
		// A time-out also counts as an answered question, so the question sequence advances just
		// as it does after a tap.
		iter++;
		timeOverFailDialog.SetActive (true);
	}
	/// <summary>
	/// Waits half a second before the fail dialog appears.
	/// </summary>
	public IEnumerator SelectedFail(){
		yield return new WaitForSeconds (0.5f);
		if (!oxQuiz) {
			failDialog [Random.Range (0, failDialog.Length)].SetActive (true);
		}
		else{
			failDialog_ox[Random.Range(0,failDialog_ox.Length)].SetActive(true);
		}
	}

	public void NextQuestion(){
		//ã‚¯ã‚¤ã‚ºãŒç¶šãæ™‚
		if (iter < TOTALQUESTIONNUMBER) {
			nextDialog [Random.Range (0, nextDialog.Length)].SetActive (true);
		}
		else if(TOTALQUESTIONNUMBER <= iter && iter < TOTALOXNUMBER){
			oxQuiz = true;
			nextDialog [Random.Range (0, nextDialog.Length)].SetActive (true);
		}
		//ã™ã¹ã¦ã‚¯ãƒªã‚¢ã—ãŸå ´åˆ
		else {
			endDialog.SetActive(true);
			// Toggles between 0 and 1, so the next play reads back the saved variants and flips
			// them.
			if(PlayerPrefs.GetInt("GameTurn_quiz106") == 0){
				PlayerPrefs.SetInt("GameTurn_quiz106",1);
			}
			else{
				PlayerPrefs.SetInt("GameTurn_quiz106",0);
			}
		}
	}

	//é¸æŠ
	public void SelecedCard(GameObject go){
		// Taps are ignored while the gate is off. Closing the gate at once makes the first tap the
		// only one that counts.
		if (!gc.GetTouchState ())
			return;
		gc.DisableTouch ();
		SelectedCard = go;
		// Keeps the timer from restarting after an answer has been given.
		tm.DontStartTimerSet ();
		tm.SendMessage ("MoveOutClock", SendMessageOptions.DontRequireReceiver);
		StopZoomCard ();
		// The answer is correct if, in normal mode, the card's ID is 0, or, in ox mode, its ID
		// equals the right number for this ox round and variant.
		if ((!oxQuiz && go.GetComponent<Card_quiz106> ().GetID () == 0) || (oxQuiz && oxRightNums [oxTurn].nums [questionType] == go.GetComponent<Card_quiz106> ().GetID ())) {

			SelectedCard.SendMessage ("ScaleUpFix");
			iter++;
			tm.StopTimer ();
			successSound.SetActive (true);
			SuccessDialog ();
			SuccessEffect ();
		} 
		else{
			iter++;
			tm.StopTimer ();
			failSound.SetActive (true);
			TouchNumberSoundPlay (go);
			SelectedCard.SendMessage ("ShakeActionStart", SendMessageOptions.DontRequireReceiver);
			gc.SelectedFail();
		}
	}

	private void TouchNumberSoundPlay(GameObject go){
		int i = go.GetComponent<Card_quiz106> ().GetID();
	}

	/// <summary>
	/// Highlights the correct card after a time-out. Both modes play the success sound and effect;
	/// ox mode then shows the fail check dialog rather than goodAnswerDialog.
	/// </summary>
	private void AutoSuccessCard(){
		if (!oxQuiz) {
			// iter - 1 because TimeOverFail has already advanced iter.
			foreach (Card_quiz106 card in questionCards[iter - 1].cards) {
				if (card.GetID () == 0) {
					card.ScaleUpFix ();
				}
			}
		}
		else{
			oxCard[oxRightNums[oxTurn].nums[questionType]].ScaleUpFix ();
		}
		successSound.SetActive (true);
		//Successå‡¦ç†
		SuccessEffect ();
		if (!oxQuiz) {
			goodAnswerDialog.SetActive (true);
		} else {
			FailCheckDialog ();
		}
	}

	public IEnumerator PlayGoodAnswerNumber(){
		yield return new WaitForSeconds (0.5f);
	}

	public void SetAttentionTimer(bool b){
		attentionTimer = b;
	}

	/// <summary>
	/// Puts the cards back and calls NextQuestion after one second, so the next step does not start
	/// at once.
	/// </summary>
	private void ReSet(){
		questionEndSound.SetActive (true);
		//ãŠãŠããªã‚«ãƒ¼ãƒ‰ã‚’å…ƒã«æˆ»ã™
		StopZoomCard ();
		if (!oxQuiz) {
			foreach (Card_quiz106 card in questionCards[iter - 1].cards) {
				card.MoveToBasePos ();
			}
		}else{
			// In ox mode, hides this round's question object and advances oxTurn, so the next ox
			// question reads the next entries.
			oxQuizObjs[oxTurn].objs[questionType].SetActive(false);
			oxTurn++;
			for (int i = 0; i < 2; i++) {
				oxCard [i].MoveToBasePos ();
			}
		}
		//ã™ãã«é€²ã‚€ã¨å‡¦ç†ã®é–¢ä¿‚ã§æ•°å­—ã‚’è¡¨ç¤ºã§ããªã„ã®ã§ã€é€éçš„ã«æ™‚é–“ã‚’ç½®ã
		Invoke ("NextQuestion", 1F);
	}
}
