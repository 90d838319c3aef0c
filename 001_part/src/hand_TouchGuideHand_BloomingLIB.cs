/*
 * Animates one guide hand by toggling two finger images. Start reads the timing and repeat
 * settings from the parent's controller. StartAni shows the first image, waits delayTime, then
 * schedules SwapImg, which flips both images every aniTime and reschedules itself. After
 * repeatCount full cycles it hides the images and sends End to the parent, if the parent is
 * active.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class hand_TouchGuideHand_BloomingLIB : MonoBehaviour {
	public Transform parent;
	public GameObject[] fingerImg;
	private float aniTime;
	private float delayTime;
	private int repeatCount;
	private int aniCount = 0;
	
	//Use this for initialization
	public virtual void Start () {
		aniTime = ((TouchGuideHandConroller_BloomingLIB)parent.gameObject.GetComponent(typeof(TouchGuideHandConroller_BloomingLIB))).GetAniTime();
		delayTime = ((TouchGuideHandConroller_BloomingLIB)parent.gameObject.GetComponent(typeof(TouchGuideHandConroller_BloomingLIB))).GetDelayTime();
		repeatCount = ((TouchGuideHandConroller_BloomingLIB)parent.gameObject.GetComponent(typeof(TouchGuideHandConroller_BloomingLIB))).GetRepeatCount();
	}
	
	//Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void ReadyAni () {
		aniCount = 0;
		fingerImg[0].SetActive(true);
		fingerImg[1].SetActive(false);
	}
	
	public virtual IEnumerator StartAni () {
		ReadyAni();
		yield return new WaitForSeconds(delayTime);
		Invoke("SwapImg", aniTime);
	}
	
	/// <summary>
	/// Cancelling the pending SwapImg breaks the self-rescheduling chain; both images end hidden.
	/// </summary>
	public virtual void StopAni () {
		if(IsInvoking("SwapImg"))
			CancelInvoke("SwapImg");
		fingerImg[0].SetActive(false);
		fingerImg[1].SetActive(false);
	}
	
	public virtual void SwapImg () {
		// aniCount counts single flips, two per cycle: with repeatCount 3, flips run while
		// aniCount is 0 to 5, making six flips, and the seventh call ends.
		if(aniCount/2 < repeatCount) {
			fingerImg[0].SetActive(!fingerImg[0].activeSelf);
			fingerImg[1].SetActive(!fingerImg[1].activeSelf);
			aniCount++;
			Invoke("SwapImg", aniTime);
		}
		else {
			StopAni();
			End();
		}
	}
	
	public virtual void End () {
		if(parent.gameObject.activeSelf)
			parent.gameObject.SendMessage("End");
	}
}
