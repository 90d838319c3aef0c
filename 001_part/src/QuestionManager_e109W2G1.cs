/*
 * Holds the order of five questions and reveals them one by one by spinning through the items at
 * random. Spin calls itself every 0.15 s until playTime has passed since the last timer reset,
 * then shows the next question in order and advances iter.
 */
using UnityEngine;

[System.Serializable]
public class QuestionManager_e109W2G1 : MonoBehaviour {

	public GameObject[] item;
	private const int _QUESTIONCOUNT = 5;
	public int[] questionArray = new int[_QUESTIONCOUNT];
	public float playTime;
	public GameObject startSpinScene;
	public GameObject endSpinScene;
	public AudioClip soundSpin;
	public AudioClip soundEndSpin;
	private float startSpinTime = 0;
	private int iter = 0;
	private bool isSpin = false;
	private GameObject nowActiveObject;
	
	public virtual void Start () {}
	
	public virtual void Update () {}
	
	public virtual void CreateQuestion () {
		// Every value 0 to 4 appears exactly once, since the shuffle only swaps entries.
		questionArray = Shuffle(_QUESTIONCOUNT);
	}
	
	public virtual System.Int32 ReturnQuestion (System.Int32  i) {
		return questionArray[i];
	}
	
	public virtual System.Int32 nowCorrectAnswer () {
		// iter is increased as each spin ends, so this is the question just revealed; it needs at
		// least one finished spin, because iter starts at 0.
		return questionArray[iter-1];
	}
	
	public virtual void PlayQuestion () {
		
	}
	
	public virtual void StartSpin () {
		startSpinScene.SetActive(true);
	}
	
	public virtual void ReSetSpinTimer () {
		startSpinTime = Time.time;
	}
	
	public virtual void StopSpin () {
		if(IsInvoking("Spin")) {
			CancelInvoke("Spin");
			startSpinTime = 0;
		}
		endSpinScene.SetActive(true);
	}
	
	public virtual void Spin () {
		// With startSpinTime left at 0, elapsed time is counted from Time.time, so ReSetSpinTimer
		// should come first.
		if(!(startSpinTime + playTime < Time.time)) {
			var r = true;
			while(r) {
				var tmp = item[Random.Range(0, item.Length)];
				// Redraws until the pick differs by name from the shown item, so it needs at least
				// two items with different names.
				if(nowActiveObject == null || nowActiveObject.name.ToString() != tmp.name.ToString())
				{
					if(nowActiveObject != null)
						nowActiveObject.SetActive(false);
					nowActiveObject = tmp;
					nowActiveObject.SetActive(true);
					audio.PlayOneShot(soundSpin);
					r = false;
				}
			}
			Invoke("Spin", 0.15f);
		}
		else
		{
			audio.PlayOneShot(soundEndSpin);
			nowActiveObject.SetActive(false);
			// The spin's outcome ignores the random picks: the revealed item is always the next
			// entry of questionArray.
			var i = questionArray[iter ++];
			item[i].SetActive(true);
			item[i].SendMessage("PlayDialog");
			nowActiveObject = item[i];
			StopSpin();
		}
	}
	
	public virtual void ZoomIn () {
		((Animation)GetComponent(typeof(Animation))).animation.Play("ui_move_04");
	}
	
	public virtual void ZoomOut () {
		((Animation)GetComponent(typeof(Animation))).animation.Play("ui_move_05");
	}
	
	public virtual int[] Shuffle (System.Int32  size) {
		var arr = new int [size];
		int i = 0, index= 0, tmp = 0;
		for(i=0; i<size; i++)
			arr[i] = i;
		for(i=0; i<arr.Length; i++){
			index = Random.Range(0, i );
			tmp = arr[index];
			arr[index]=arr[i];
			arr[i]=tmp;
		}
		return arr;
	}
}
