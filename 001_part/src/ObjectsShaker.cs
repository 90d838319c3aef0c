/*
 * Wobbles a set of objects about their Y axis in rounds, showing an optional dialog object during
 * the pauses between rounds. The TimeCheck coroutine drives everything. After startDelayTime it
 * shows the dialog unless every collider is inactive, then waits actionTime. It then calls
 * UpdateMotion every speed seconds until a round ends, and waits delayTime and actionTime again
 * before the next round.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ObjectsShaker : MonoBehaviour {
	public GameObject[] obj_Target;
	public Collider[] obj_Collider;
	public GameObject obj_Dialog_Action;
	public float speed;
	public float rotation;
	public float startDelayTime;
	public float delayTime;
	public float actionTime;
	public int totalCount;
	
	private bool bSpeedCheck;
	private bool bEndAction;
	private bool bStartAction;
	private bool bDelayTime;
	private bool bActionEnable;
	
	private int count;
	private int animationCount;
	
	public ObjectsShaker (){
		speed = 0.5f;
		delayTime = 2.0f;
		actionTime = 3.0f;
		totalCount = 10;
		bSpeedCheck = true;
		bStartAction = true;
		bDelayTime = true;
		bActionEnable = true;
	}

	public virtual void Start (){
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
		// With the default of 10 doubled to 20, a round is 21 ticks (count 0 to 20): -rotation,
		// then alternating +2 and -2 times rotation, and a final +rotation that returns each
		// target to its starting angle.
		totalCount *= 2;
	}
	
	public virtual void UpdateMotion (){
		if (bSpeedCheck&&!bDelayTime){
			for (int _i1 = 0; _i1 < obj_Target.Length; (_i1)++) {
				// From the second round on, obj_Collider is indexed per target, so it needs at
				// least as many entries; targets whose collider object is inactive stay still.
				if (animationCount>0&&!obj_Collider[_i1].gameObject.active){
					continue;
				}
				if (count==0){
					obj_Target[_i1].transform.Rotate(0, -rotation, 0);
				}else{
					if ((count%2)==0){
						obj_Target[_i1].transform.Rotate(0, -rotation*2, 0);
					}else{
						obj_Target[_i1].transform.Rotate(0, rotation*2, 0);
					}
				}
				if (totalCount<=count){
					obj_Target[_i1].transform.Rotate(0, rotation, 0);
				}
			}
			// Setting count to -1 lets the increment below restart it at 0, and bDelayTime
			// switches TimeCheck to its pause branch.
			if (totalCount<=count){
				count = -1;
				bSpeedCheck = false;
				bDelayTime = true;
				animationCount++;
			}
			count++;
		}
	}
	
	public virtual void ShowDialogAction (){
		if (obj_Dialog_Action==null){
			return;
		}
		obj_Dialog_Action.SetActive(true);
	}
	
	/// <summary>
	/// True only when every collider is inactive, which also holds for an empty array.
	/// </summary>
	public virtual bool CheckActionStop (){
		int _i1 = 0;
		for (int _i2 = 0; _i2 < obj_Collider.Length; (_i2)++) {
			if (!obj_Collider[_i2].active){
				_i1++;
			}
		}
		return _i1==obj_Collider.Length;
	}
	
	public virtual IEnumerator TimeCheck (){
		while (true){
			if (bStartAction){
				yield return new WaitForSeconds(startDelayTime);
				if (!CheckActionStop()){
					ShowDialogAction();
				}
				yield return new WaitForSeconds(actionTime);
				bDelayTime = false;
				bStartAction = false;
			}else{
				if (!bDelayTime){
					yield return new WaitForSeconds(speed);
					bSpeedCheck = true;
					UpdateMotion();
				}else{
					yield return new WaitForSeconds(delayTime);
					if (!CheckActionStop()){
						ShowDialogAction();
					}
					yield return new WaitForSeconds(actionTime);
					bDelayTime = false;
				}
				if (bEndAction){
					break;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Disabling restores the initial flags, so the next enable begins again with the
	/// startDelayTime wait.
	/// </summary>
	public virtual void SetActionEnable (){
		bActionEnable = !bActionEnable;
		if (bActionEnable){
			Debug.Log ("======= action enable : ");
			StartCoroutine("TimeCheck");
		}else{
			Debug.Log ("======= action disable : ");
			StopCoroutine("TimeCheck");
			bSpeedCheck = true;
			bEndAction = false;
			bStartAction = true;
			bDelayTime = true;
		}
	}
	
	public virtual void Main (){
	}
}
