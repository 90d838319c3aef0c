/*
 * Lets the player pick a fruit by clicking it during the second quiz stage, and reports the pick
 * to the game controller. Clicks are read only after ActiveInput has run, which the controller
 * triggers by message, and only while the controller's isInputUser is set. Each accepted click
 * turns input off again.
 */
using UnityEngine;
using System.Collections;

public class UiTouchAction_e105_w1_2_2 : MonoBehaviour
{
	public Camera cam;
	public GameController_e105_w1_2 GameController;

	public GameObject[] fruits;
	public AudioSource sndSelect;
	public GameObject[] effectFruits;

	private RaycastHit hit;

	private bool isEnable;

	// Use this for initialization
	void Start () 
	{
		isEnable = false;
	}

	//// Update is called once per frame
	void Update () 
	{
		if(GameController.isInputUser == false)
			return;

		if(isEnable)
			CheckInput();
	}

	private void ActiveInput()
	{
		isEnable = true;

		for(int i = 0; i < fruits.Length; i++)
		{
			if(fruits[i].activeSelf == true)
			{
				// Only fruits still shown get their collider back, so fruits already picked stay
				// unclickable.
				fruits[i].GetComponent<BoxCollider>().enabled = true;
			}
		}
	}

	private void CheckInput()
	{
		// If a press.
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);	

			if(Physics.Raycast(ray, out hit))
			{
				if(Time.timeScale == 0)
					return;
				
				if(hit.transform.gameObject.CompareTag("TargetPoint"))
				{	
					Debug.Log("UiTouchAction2 :: hit GameObject = " + hit.transform.gameObject);

					for(int i = 0; i < fruits.Length; i++)
					{
						if(hit.transform.gameObject == fruits[i])
						{
							effectFruits[i].SetActive(true);		
							fruits[i].GetComponent<BoxCollider>().enabled = false;
							GetComponent<Animation>().Stop("fruit_scale_02");

							StartCoroutine(DisableObject(0.3f, i));
							// The array index i is the answer passed on, mapped by the controller
							// to SuccessApple + i.
							GameController.CheckRightAnswer2(i);
							isEnable = false;
						}	
					}
				}
			}
		}
	}

	private IEnumerator DisableObject(float delay, int index)
	{				
		yield return new WaitForSeconds(delay);
		fruits[index].SetActive(false);
		
		bool isAllDisable = true;		
		for(int i = 0; i < fruits.Length; i++)
		{
			if(fruits[i].activeSelf == true)
			{
				isAllDisable = false;
				break;
			}
		}

		// The whole object is hidden one second after the last fruit disappears.
		yield return new WaitForSeconds(1f);

		if(isAllDisable)
			gameObject.SetActive(false);
	}
}
