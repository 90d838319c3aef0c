using UnityEngine;
using System.Collections;

[System.Serializable]
public class Fish_appear_event_304_C2 : MonoBehaviour {
	public GameObject[] appearActionItem;
	private int[] checkedIndex;
	private int count;
	public float delayTime;
	public float waitingTime = 5;
	private bool bActionStart, bTimerStart = true;
	public float limitTime;
	private int index;
	
	// Use this for initialization
	public virtual void Start () {
		// Holds up to 13 used slots. Selection below wraps with % 13, so appearActionItem needs at
		// least 13 entries.
		checkedIndex = new int[13];
		limitTime = Random.Range(0, waitingTime);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(bTimerStart){
			limitTime -= Time.deltaTime;
			if(limitTime < 0) {
				limitTime = Random.Range(0, waitingTime);
			}
		}
	}
	
	public virtual void ActionStart() {
		bActionStart = true;
		StartCoroutine("TimeCheck");
	}
	
	/// <summary>
	/// Each time bActionStart is set, this waits a random time truncated to whole seconds, then
	/// shows one item. For example, waitingTime 5 gives mostly 0 to 4 seconds.
	/// </summary>
	public virtual IEnumerator TimeCheck(){
		while(true){
			if(bActionStart){
				bActionStart = false;
				int value_index = (int)Random.Range(0, waitingTime);
				Debug.Log("======= value_index : " + value_index + " : " + count);
				yield return new WaitForSeconds(value_index);
				ActionPlay();
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// The run ends once count reaches appearActionItem.Length. Otherwise index steps through the
	/// 13 slots, and the first unused slot receives ActionStart (index is already past it).
	/// </summary>
	public virtual void ActionPlay() {
		if(count >= appearActionItem.Length) {
			Debug.Log("====== end");
			EndAction();
		}
		else{
			while(true){
				bool bValue = true;
				for(int i = 0; i < count; i++) {
					if(index % 13 == checkedIndex[i]) {
						bValue = false;
						break;
					}
				}
				index++;
				if(bValue) {
					break;
				}
			}
			Debug.Log("===== appear : " + (index - 1) % 13); 
			appearActionItem[(index - 1) % 13].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void EndAction() {
		StopCoroutine("TimeCheck");
	}

	/// <summary>
	/// Records a slot as used and hides it. count also decides when ActionPlay ends the run.
	/// </summary>
	public virtual void SetCheckedIndex (int index) {
		checkedIndex[count] = index;
		count++;
		appearActionItem[index].SetActive(false);
	}

	/// <summary>
	/// Ignored while stopped; TimerRestart must be called first.
	/// </summary>
	public virtual void TimerStart () {
		if(!bTimerStart)
			return;
		bActionStart = true;
	}

	public virtual void TimerStop () {
		bActionStart = false;
		bTimerStart = false;
	}

	/// <summary>
	/// TimerStop cleared both flags, so both are re-armed here and TimeCheck schedules again.
	/// </summary>
	public virtual void TimerRestart () {
		bTimerStart = true;
		bActionStart = true;			// 명령을 다시 내려야 됨.
		limitTime = waitingTime;		// 주기는 기본 상태로 설정
	}

}
