/*
 * A question countdown. Time icons are hidden from last to first, one per second, by an
 * InvokeRepeating on MinusTimeBar. The first time iter reaches 2, the timer stops, the controller
 * repeats the question, and the attention flags are set here and in the question manager. Once the
 * icons run out with the flag set, the round ends as a time over. While iter is 2 or more, hiding
 * an icon slides the clock in and shakes it; below that, the shake interval is sped up to 0.1 s.
 */
using UnityEngine;

public class TimeManager_quiz111 : MonoBehaviour
{
	public GameController_quiz111 gc;
	public QuestionManager_quiz111 questionMng;
	public GameObject[] timeIcon;
	public GameObject clockObj;
	public Transform clockInPos;
	public Transform clockOutPos;
	public AudioSource clockMoveSE;

	public GameObject clockSound;
	public GameObject clockSpeedUpSound;
	public GameObject clockEndSound;
	public GameObject clockEndSound2;

	private bool dontStartTimer = false;
	private bool attentionTimer = false;
	private int iter;
	private Shaker_quiz111 shaker;
	private float fTime;

	void Start ()
	{
		Init ();
	}
	
	void Update ()
	{
	}

	private void Init ()
	{
		// iter points at the last icon; ticks count it down toward -1.
		iter = timeIcon.Length - 1;
		dontStartTimer = false;
		attentionTimer = false;
		questionMng.SetAttentionTimer (false);

		foreach (GameObject go in timeIcon) {
			go.SetActive (true);
		}
		shaker = clockObj.GetComponent<Shaker_quiz111> ();
		// The shaker's original interval is saved so DeActive can restore it after the speed-up.
		fTime = shaker.time;
	}

	public void RefillTimeBar ()
	{
		Init ();
	}

	private void StartTimer ()
	{
		// The timer never stacks a second repeat and does not start again once an answer has set
		// dontStartTimer.
		if (!IsInvoking ("MinusTimeBar") && !dontStartTimer) {
			InvokeRepeating ("MinusTimeBar", 1.0f, 1.0f);
		}
	}

	public void StopTimer ()
	{
		if (IsInvoking ("MinusTimeBar")) {
			CancelInvoke ("MinusTimeBar");
		}
	}

	public void DontStartTimerSet ()
	{
		dontStartTimer = true;
	}

	private void MinusTimeBar ()
	{
		// With five icons, iter starts at 4. The first two ticks hide icons 4 and 3, leaving iter
		// at 2. The third tick repeats the question and stops the timer. After a restart, icons 2,
		// 1 and 0 are hidden, and the tick after that, with iter at -1, is the time over.
		if (iter == 2 && !attentionTimer) {
			gc.ReActionQuestion ();
			StopTimer ();
			attentionTimer = true;
			questionMng.SetAttentionTimer (true);
		} else if (iter < 0 && attentionTimer) {
			clockEndSound.SetActive (true);
			clockEndSound2.SetActive (true);
			gc.TimeOverFail ();
			StopTimer ();
			MoveOutClock ();
		} else {
			ActionMinusTimeBar ();
		}
	}

	void ActionMinusTimeBar ()
	{

		if (timeIcon [iter].gameObject && iter >= 0) {
			timeIcon [iter--].SetActive (false);
			// The check comes after the decrement, so the clock is shown for the first two icons
			// hidden out of five.
			if (iter >= 2) {
				clockSound.SetActive (true);

				clockObj.SetActive (true);
				iTween.MoveTo (clockObj, iTween.Hash ("position", clockInPos.position, "time", 0.3f, "easeType", iTween.EaseType.easeOutQuad, "oncomplete", "ShakeClock", "oncompletetarget", this.gameObject));
			} else {
				clockSpeedUpSound.SetActive (true);
				// The faster interval takes effect on the shaker's next wait.
				shaker.time=0.1f;
			}
		}
	}

	void ShakeClock ()
	{
		clockObj.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	void MoveOutClock ()
	{
		clockObj.SendMessage ("ActionStop", SendMessageOptions.DontRequireReceiver);

		// When the clock is off screen, DeActive restores the interval and hides it.
		iTween.MoveTo (clockObj, iTween.Hash ("position", clockOutPos.position, "time", 0.3f, "easeType", iTween.EaseType.easeOutQuad, "oncomplete", "DeActive", "oncompletetarget", this.gameObject));
	}

	void DeActive ()
	{
		shaker.time = fTime;
		clockObj.SetActive (false);
	}
}
