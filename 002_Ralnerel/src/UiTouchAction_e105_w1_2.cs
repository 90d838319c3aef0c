/*
 * Handles taps on the fruit targets in a fixed order while the game controller allows input. Each
 * click raycasts from the camera: hitting the fruit at index SuccessCount reports a right answer,
 * and any other TargetPoint reports a wrong one. Once index 2 is hit, input stops and the object
 * deactivates a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UiTouchAction_e105_w1_2 : MonoBehaviour {

	public Camera cam;
	public GameController_e105_w1_2 GameController;
	public GameObject[] fruits;
	private RaycastHit hit;
	private bool isActiveScale;
	
	private bool isEnable = true;

	// Use this for initialization
	void Start () {
		isEnable = true;
		isActiveScale = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameController.isInputUser == false)
		{
			// Resetting the flag lets the scale animation restart once input is allowed again.
			isActiveScale = false;
			return;
		}
		if(isEnable == false)
		{
			return;
		}
		CheckInput();
	}
	
	private void CheckInput()
	{

		// The flag makes the animation start once per input phase instead of every frame.
		if(isActiveScale == false)
		{
			if(GetComponent<Animation>().IsPlaying("fruit_scale_01"))
			{
				Debug.Log("Fruits are ActiveScale.....");
			}
			else
			{
				Debug.Log("Fruits are not ActiveScale.....");
				GetComponent<Animation>().Play("fruit_scale_01");
			}
			isActiveScale = true;
		}
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast (ray, out hit)) {
				// Clicks while the game is paused are ignored.
				if (Time.timeScale == 0.0f)
				{
					return;
				}
				if (hit.transform.gameObject.CompareTag ("TargetPoint")) {
					Debug.Log("UiTouchAction :: hit GameObject = " + hit.transform.gameObject);
					if(hit.transform.gameObject == fruits[GameController.SuccessCount])
					{
						// Disabling the collider stops the same fruit from being hit again.
						fruits[GameController.SuccessCount].GetComponent<BoxCollider>().enabled = false;
						if(GameController.SuccessCount == 2)
						{
							// Input stops at once, before the delayed deactivation.
							isEnable = false;
							StartCoroutine(DisableObject(1f));
						}
						GetComponent<Animation>().Stop("fruit_scale_01");
						GameController.CheckRightAnswer(true);
					}
					else
					{
						GameController.CheckRightAnswer(false);
					}
				}
			}
		}
	}
	
	IEnumerator DisableObject (float delay) {
        yield return new WaitForSeconds(delay);
        Debug.Log("Disable Ui1....");
		this.gameObject.SetActive(false);
    }
}
