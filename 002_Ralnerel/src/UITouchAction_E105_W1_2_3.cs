/*
 * Lets the player drag candles onto outline slots during the candle stage. A press on a candle's
 * TargetPoint child selects it and stops the pulsing scale. MoveObject then keeps the candle under
 * the pointer each frame and blinks the hovered outline. A release over a CollisionBox reports the
 * placement to the controller, and a release anywhere else returns the candle to its start. Input
 * runs only while the controller's isInputUser is set.
 */
using UnityEngine;
using System.Collections;

public class UiTouchAction_e105_w1_2_3 : MonoBehaviour
{
	private const float SCALE_RATE = 1.1f;
	private const float FIX_TIME = 0.3f; 
	
	public Camera cam;
	public GameController_e105_w1_2 GameController;
	
	public GameObject[] candles;
	public GameObject[] outlines;
	public AudioSource sndFail;
	public AudioSource sndSelect;

	private Vector3[] posCandles;
	private Vector3[] scaleCandles;
	private float[] posZ;
	/// <summary>
	/// -1 means no candle is selected or no outline is tracked.
	/// </summary>
	private int candleIndex = -1;
	private int outlineIndex = -1;

	private RaycastHit hit;
	private RaycastHit hit2;

	private bool isMove;
	/// <summary>
	/// Blink countdown: each time it runs out, the hovered outline's renderer toggles and the
	/// countdown restarts at FIX_TIME, so one blink phase lasts 0.3 s.
	/// </summary>
	private float twinkleTime = FIX_TIME;


	// Use this for initialization
	void Start () 
	{
		isMove = false;
		candleIndex = -1;
		outlineIndex = -1;

		// save original position
		posCandles = new Vector3[candles.Length];
		scaleCandles = new Vector3[candles.Length];
		posZ = new float[candles.Length];

		for(int i = 0; i < candles.Length; i++)
		{
			posCandles[i] = candles[i].transform.localPosition;
			// World z of each candle, used to keep it at its own depth while it is dragged.
			posZ[i] = candles[i].transform.position.z;
			scaleCandles[i] = candles[i].transform.localScale;
			Debug.Log("PosCandles[" + i + "]=" + posCandles[i]);
		}

		ActiveScale(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GameController.isInputUser)
		{
			CheckInput();
			MoveObject();
		}

	}

	void FixedUpdate()
	{
		if(GameController.isInputUser)
		{			
		}
	}

	private void CheckInput()
	{
		// If a press.
		if(!isMove && Input.GetMouseButtonDown(0))
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);			

			if(Physics.Raycast(ray, out hit))
			{
				if(Time.timeScale == 0)
					return;
				
				if(hit.transform.gameObject.CompareTag("TargetPoint"))
				{					
					for(int i = 0; i < candles.Length; i++)
					{
						// The collider that was hit belongs to a child of the candle, so its
						// parent is compared.
						if(hit.transform.parent.gameObject == candles[i])
						{
							sndSelect.Play();
							
							candleIndex = i;
							ActiveScale(false);
							// The child's collider is switched off so the drag raycasts are not
							// stopped by the held candle's own collider.
							hit.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
							isMove = true;
							twinkleTime = FIX_TIME;							
							outlineIndex = -1;							
						}		
					}
				}
			}
		}

		if(isMove && Input.GetMouseButtonUp(0))
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);

			if(Physics.Raycast(ray, out hit2))
			{	
				if(hit2.transform.gameObject.CompareTag("CollisionBox"))
				{
					// The slot index comes from the name's part after the first underscore, minus
					// one: a name of the form A_3 gives outline 2. The part must be numeric, or
					// int.Parse throws.
					string[] splitTmp = hit2.transform.gameObject.name.Split('_');					
					IsSelected(true, int.Parse(splitTmp[1]) - 1);					
				}
				else
				{
					IsSelected(false, -1);
				}
			}
			else
			{
				IsSelected(false, -1);
			}

			isMove = false;
			twinkleTime = FIX_TIME;
			ActiveScale(true);
		}
	}

	/// <summary>
	/// hit still holds the raycast from the press, because the release and drag raycasts write
	/// hit2; the fail branch relies on this to re-enable the candle's collider.
	/// </summary>
	private void IsSelected(bool isOutline, int resultIndex)
	{
		if(isOutline)
		{
			if(outlineIndex >= 0 && outlineIndex != resultIndex)
				outlines[outlineIndex].SetActive(true);

			outlineIndex = resultIndex;
			outlines[outlineIndex].SetActive(false);
			// Any CollisionBox counts as a placement. The candle is hidden, and the controller
			// picks the success variant from the outline index and the parity of the candle index.
			candles[candleIndex].SetActive(false);
			GameController.CheckRightAnswer3(outlineIndex, candleIndex);
		}
		else
		{
			sndFail.Play();
			
			if(outlineIndex >= 0)
				outlines[outlineIndex].GetComponent<MeshRenderer>().enabled = true;

			outlineIndex = resultIndex;

			hit.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
			// Restores the localPosition saved in Start, undoing the drag.
			candles[candleIndex].transform.localPosition = posCandles[candleIndex];
		}
	}

	private void MoveObject()
	{
		if(isMove)
		{
			Vector3 mousePos = Input.mousePosition;
			
			// The z passed to ScreenToWorldPoint is the distance in front of the camera; for
			// example, a candle at z 2 with the camera at z -8 gives 10.
			Vector3 targetPos = cam.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, posZ[candleIndex] - cam.transform.position.z));
			targetPos.y -= 0.038f;

			candles[candleIndex].transform.position = targetPos;
			
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit2))
			{	
				if(hit2.transform.gameObject.CompareTag("CollisionBox"))
				{
					string[] splitTmp = hit2.transform.gameObject.name.Split('_');
					ShowTwinkle(int.Parse(splitTmp[1]) - 1);
				}
				else
				{
					// The pointer is off every slot: restore the last outline's renderer so it
					// does not stay hidden mid-blink.
					if(outlineIndex >= 0)
					{
						outlines[outlineIndex].GetComponent<MeshRenderer>().enabled = true;
						outlineIndex = -1;
					}
				}
			}
			else
			{
				if(outlineIndex >= 0)
				{
					outlines[outlineIndex].GetComponent<MeshRenderer>().enabled = true;
					outlineIndex = -1;
				}
			}
		}
	}

	private void ShowTwinkle(int index)
	{
		// Moving to another slot first restores the old outline's renderer; twinkleTime is not
		// reset on a switch.
		if(index != outlineIndex)
		{
			if(outlineIndex >= 0)
				outlines[outlineIndex].GetComponent<MeshRenderer>().enabled = true;

			outlineIndex = index;
		}

		twinkleTime -= Time.deltaTime;
		
		if(twinkleTime <= 0)
		{
			if(outlines[outlineIndex].GetComponent<MeshRenderer>().enabled == false)			
				outlines[outlineIndex].GetComponent<MeshRenderer>().enabled = true;
			else
				outlines[outlineIndex].GetComponent<MeshRenderer>().enabled = false;

			twinkleTime = FIX_TIME;
		}
	}

	private void ActiveScale(bool isScale)
	{
		for(int i = 0; i < candles.Length; i++)
		{
			if(candles[i].activeSelf == true)
			{										
				if(isScale)
				{
					// Active candles pulse between their saved scale and 1.1 times it, 0.2 s each
					// way, looping; the false branch tweens back to the saved scale in 0.1 s.
					iTween.ScaleTo(candles[i], iTween.Hash("scale", scaleCandles[i] * SCALE_RATE, "time", 0.2f, 
						"looptype", iTween.LoopType.pingPong,
						"easetype", iTween.EaseType.linear));
				}
				else
				{
					iTween.ScaleTo(candles[i], iTween.Hash("scale", scaleCandles[i], "time", 0.1f, 
						"looptype", iTween.LoopType.none));
				}
			}
		}
	}

	/// <summary>
	/// Hides one candle after the delay and deactivates this object once no candle remains active.
	/// </summary>
	private IEnumerator DisableObject(float delay, int index)
	{				
		yield return new WaitForSeconds(delay);
		candles[index].SetActive(false);
		
		bool isAllDisable = true;		
		for(int i = 0; i < candles.Length; i++)
		{
			if(candles[i].activeSelf == true)
			{
				isAllDisable = false;
				break;
			}
		}
		
		if(isAllDisable)
			gameObject.SetActive(false);
	}
}
