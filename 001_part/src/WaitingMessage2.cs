using UnityEngine;

/// <summary>
/// Idle panel that moves the game on by itself: while it runs, waitingTime seconds without
/// activity show waitingPanel and broadcast ActionStart to it, then the count starts again. The
/// game stops it while the player acts (WaitingStop also hides the panel) and starts it again
/// afterwards. It runs from the start of the scene.
/// </summary>
[System.Serializable]
public class WaitingMessage2 : MonoBehaviour
{
	public GameObject waitingPanel;
	public float waitingTime = 10f;

	private bool isStop = false;
	private float stime = 0f;

	public virtual void WaitingStart()
	{
		stime = 0;
		isStop = false;
	}

	public virtual void WaitingStop()
	{
		isStop = true;
		stime = 0;
		if(waitingPanel != null)
			waitingPanel.SetActive(false);
	}

	public virtual void Update()
	{
		if(isStop)
			return;

		stime += Time.deltaTime;
		if(stime >= waitingTime)
		{
			stime = 0;
			if(waitingPanel != null)
			{
				waitingPanel.SetActive(true);
				waitingPanel.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
