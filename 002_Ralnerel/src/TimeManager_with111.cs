using UnityEngine;

/// <summary>
/// The with111 card quiz's question timer. StartTimerCount10 counts the seconds of a question: after
/// 10 the question manager starts blinking the question's target (Over10), 5 more and the question
/// times out (Over5). StopTimer ends the count (a pick, a time-out). TimeManager_quiz111 is a time
/// bar of icons bound to the quiz111 managers and clock, so it is not this timer.
/// </summary>
public class TimeManager_with111 : MonoBehaviour
{
	public QuestionManager_with111 questionMng;
	private int count;

	public void StartTimerCount10 ()
	{
		StopTimer ();
		count = 0;
		InvokeRepeating ("CountTime", 1.0f, 1.0f);
	}

	public void StopTimer ()
	{
		if (IsInvoking ("CountTime")) {
			CancelInvoke ("CountTime");
		}
	}

	void CountTime ()
	{
		count++;
		if (count == 10) {
			questionMng.Over10 ();
		} else if (count == 15) {
			StopTimer ();
			questionMng.Over5 ();
		}
	}
}
