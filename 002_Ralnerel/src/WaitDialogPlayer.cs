/*
 * Hides Dialog_Wait at start, then counts frame time and shows it once waitTime seconds have
 * passed.
 */
using UnityEngine;

/// <summary>
/// 읽는 중입니다.
/// </summary>

public class WaitDialogPlayer : MonoBehaviour {

	private bool isStop = false;   //시간흐름 체크
	private float stime = 0.0f;

	public float waitTime;
	public GameObject Dialog_Wait;       //연출용도

	// Use this for initialization
	void Start () {
		if( Dialog_Wait.activeSelf ){
			Dialog_Wait.SetActive(false);
		}
	}

	void timerStart(){
		stime = 0;
		isStop = false;
	}

	void timerStop(){
		isStop = true;
		stime = 0;
	}

	void Update () {
		if(!isStop){
			stime += Time.deltaTime;
			
			if( stime >= waitTime ){
				Dialog_Wait.SetActive(true);
				// Resetting to zero repeats the check every waitTime seconds, while isStop set to
				// true halts the count.
				stime = 0;
			}
		}
	}
}
