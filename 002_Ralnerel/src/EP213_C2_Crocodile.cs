/*
 * Drives the Animator on CrocodileObj: OpenAction starts a looping action of type
 * OpenedLoopActionType, and CloseAction clears the loop flag to end it.
 */
using UnityEngine;

public class EP213_C2_Crocodile : MonoBehaviour {
	
	public GameObject CrocodileObj;			// 악어
	public float OpenedLoopActionType = 11f;
	void Start () {
		
	}
	 
	// Update is called once per frame
	void Update () {
		
	}

	// 열고 있기
	public void OpenAction()
	{
		CrocodileObj.GetComponent<Animator>().SetFloat("LoopActionType", OpenedLoopActionType);
		CrocodileObj.GetComponent<Animator>().SetBool("LoopAction", true);
	}
	
	// 닫기
	public void CloseAction()
	{
		CrocodileObj.GetComponent<Animator>().SetBool("LoopAction", false);
	}
}
