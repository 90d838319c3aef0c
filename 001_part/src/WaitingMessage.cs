using UnityEngine;

/// <summary>
/// Idle prompt. While it runs, waitingTime seconds without activity show one of waitingDialog (at
/// random) with waitingSound, and the count starts again. The game stops it while the player acts
/// (WaitingStop also hides a prompt on screen) and starts it again afterwards; WaitingRestart does
/// both at once. It runs from the start of the scene.
/// </summary>
[System.Serializable]
public class WaitingMessage : MonoBehaviour
{
	public GameObject[] waitingDialog;
	public AudioSource waitingSound;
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
		foreach(GameObject dialog in waitingDialog)
		{
			if(dialog != null)
				dialog.SetActive(false);
		}
	}

	public virtual void WaitingRestart()
	{
		WaitingStop();
		WaitingStart();
	}

	public virtual void Update()
	{
		if(isStop)
			return;

		stime += Time.deltaTime;
		if(stime >= waitingTime)
		{
			stime = 0;
			if(waitingDialog != null && waitingDialog.Length > 0)
				waitingDialog[Random.Range(0, waitingDialog.Length)].SetActive(true);
			if(waitingSound != null)
				waitingSound.Play();
		}
	}
}
