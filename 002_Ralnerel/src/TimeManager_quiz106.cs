/*
 * Counts down a row of time icons, hiding one per second through InvokeRepeating from the last
 * index down. When the index first reaches 2, it stops, asks the question again through the
 * controller and flags the attention phase in itself and in QuestionManager. When no icons are
 * left during that phase, it reports a time-over fail and slides the clock out. While more icons
 * remain, the clock slides in and shakes; near the end it shakes faster.
 */
using UnityEngine;

public class TimeManager_quiz106 : MonoBehaviour {

	public GameController_quiz106 gc;
	public QuestionManager_quiz106 questionMng;

	public GameObject[] timeIcon;
	private int iter;
	private bool dontStartTimer;

	private bool attentionTimer;
	
	public GameObject clockObj;
	private Shaker_quiz111 shaker;
	private float fShakeSaveTime;
	public Transform clockInPos;
	public Transform clockOutPos;

	public AudioSource clockMoveSE;
	public GameObject clockSound;
	public GameObject clockSpeedUpSound;
	public GameObject clockEndSound;
	public GameObject clockEndSound2;
	
	void Start () {
		Init ();
	}

	void Update () {
	}

	private void Init(){
		// The countdown index starts at the last icon, and every icon is shown again on each
		// refill.
		iter = timeIcon.Length - 1;
		dontStartTimer = false;
		attentionTimer = false;
		questionMng.SetAttentionTimer (false);
		foreach (GameObject obj in timeIcon) {
			obj.SetActive (true);
		}
		shaker = clockObj.GetComponent<Shaker_quiz111> ();
		fShakeSaveTime = shaker.time;
	}

	//ã‚²ãƒ¼ãƒ é–‹å§‹
	public void RefillTimeBar(){
		Init ();
	}

	//æ™‚é–“ç®¡ç†ã‚¹ã‚¿ãƒ¼ãƒˆ
	private void StartTimer(){
		// The IsInvoking check prevents a second repeating invoke, which would make the bar fall
		// twice as fast.
		if (!IsInvoking ("MinusTimeBar")) {
			if (!dontStartTimer) { 
				InvokeRepeating ("MinusTimeBar", 1f, 1F);
			}
		}
	}
	
	//æ™‚é–“ç®¡ç†ã‚¹ãƒˆãƒƒãƒ—
	public void StopTimer(){
		if(IsInvoking("MinusTimeBar")){
			CancelInvoke("MinusTimeBar");
		}
	}

	public void DontStartTimerSet(){
		dontStartTimer = true;
	}

	//ã‚¿ã‚¤ãƒ ãƒãƒ¼ãŒæ¸›ã‚‹
	private void MinusTimeBar(){
		// With five icons, the first ticks hide icons 4 and 3, and the bar pauses at 2 to ask
		// again. Later ticks hide 2, 1 and 0, and the tick after that, with iter at -1, gives the
		// time-over fail.
		if ( iter == 2  && attentionTimer == false ) {
			gc.ReActionQuestion ();
			StopTimer ();
			attentionTimer = true;
			questionMng.SetAttentionTimer (true);
		}
		//Danger
		else if ( iter < 0  && attentionTimer == true) {
			clockEndSound.SetActive(true);
			clockEndSound2.SetActive(true);
			gc.TimeOverFail ();
			StopTimer ();
			MoveOutClock ();
		}
		else {
			ActionMinusTimeBar ();
		}
	}

	private void ActionMinusTimeBar(){
		// The object check skips an icon that is unassigned or destroyed; the post-decrement hides
		// the current icon and then steps down.
		if ( iter >= 0 && timeIcon [ iter ].gameObject ) {
			timeIcon [iter--].SetActive (false);
			
			if(iter >= 2){
				clockSound.SetActive(true);
				clockObj.SetActive(true);
				// After the 0.3 s slide, iTween calls ShakeClock on this object.
				iTween.MoveTo(clockObj, iTween.Hash("position", clockInPos.position, "time", 0.3F,"easeType",iTween.EaseType.linear, "oncomplete",
				                                    "ShakeClock", "oncompletetarget",gameObject));
			}
			else{
				clockSpeedUpSound.SetActive(true);
				// Speeds up the shake; DeActive restores the time saved in fShakeSaveTime.
				shaker.time = 0.1f;
			}
		}
	}

	private void ShakeClock(){
		clockObj.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// QuestionManager reaches this private method through SendMessage when a card is tapped.
	/// </summary>
	private void MoveOutClock(){
		clockObj.SendMessage ("ActionStop", SendMessageOptions.DontRequireReceiver);
		iTween.MoveTo(clockObj, iTween.Hash("position", clockOutPos.position, "time", 0.3F,"easeType",iTween.EaseType.linear, "oncomplete",
		                                    "DeActive", "oncompletetarget",gameObject));
	}

	private void DeActive(){
		shaker.time = fShakeSaveTime;
		clockObj.SetActive (false);
	}
}
