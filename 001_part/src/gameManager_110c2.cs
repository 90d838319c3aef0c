/*
 * Runs a press-the-hat round: while bMove, FixedUpdate slides every hat right by hatSpeed, and
 * while bStart, Update starts ClickCheck to read clicks. A hit on a hat stops the belt, drops the
 * press onto it and shows its star, then an iTween completion callback reopens input. Once every
 * hat is pressed, the hats group slides to endPos and MoveEnd swaps nowStep for nextStep, while
 * TimeCheck shows guideHand after waitTime idle seconds.
 */
using UnityEngine;
using System.Collections;

public class gameManager_110c2 : MonoBehaviour
{
	public bool bStart = false;
	public bool bMove = false;
	private Ray ray;
	private RaycastHit hit;
	
	public Camera cam;
	public GameObject[] moveHat;
	public GameObject hats;
	public GameObject[] star;
	public GameObject conveyor;
	public GameObject press;
	public GameObject targetPos;
	public GameObject originPos;
	public GameObject endPos;
	private int cnt = 0;
	public GameObject gcollider;
	
	public float hatSpeed = 0.004f;
	public float endSpeed = 4;
	public AudioSource clickSE;
	public AudioSource failSE;
	public AudioSource pressSE;
	public AudioSource conveyorSE;
	
	public GameObject startAction;
	public GameObject SuccessAction;
	public GameObject failAction;
	
	
	public GameObject guideHand;
	private float limitTime;
	public float waitTime;

	public GameObject waitDialog;
	public GameObject completeDialog;
	
	public bool bTime = true;
	
	public GameObject nowStep;
	public GameObject nextStep;
	
	void Start()
	{
		startAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		limitTime = waitTime;
	}
	
	void Update()
	{
		// A new ClickCheck starts every frame while bStart holds; it acts only on a frame with a
		// mouse press, and clears bStart before its first yield so no other copy runs during the
		// press animation.
		if(bStart)
			StartCoroutine(ClickCheck());
		
		if(bTime)
			TimeCheck();
	}
	
	
	
	void FixedUpdate()
	{
		if(bMove)
			MovePosHat();
	}
	
	IEnumerator ClickCheck()
	{
	    if(Input.GetMouseButtonDown(0))
	    {
	    	ray = cam.ScreenPointToRay(Input.mousePosition);
	        if(Physics.Raycast(ray, out hit, 100))
	        {
	            for(int i = 0; i < moveHat.Length; i++)
	            {
	            	if(hit.transform.gameObject == moveHat[i])
	            	{
	            		bMove = false;
	            		bStart = false;
	            		// A successful press restarts the idle countdown, so the guide hand waits
	            		// a full waitTime again.
	            		limitTime = waitTime;
	            		guideHand.SetActive(false);
	            		
	            		clickSE.Play();
	            		conveyorSE.Pause();
	            		conveyor.animation.enabled = false;
	            		cnt++;
	            		
	            		hit.transform.gameObject.collider.enabled = false;
	            		
	            		SuccessAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	            		
	            		
	            		// The press is lined up on the hat's x before it drops, and the one-second
	            		// wait below matches the one-second drop so the sound and star come at
	            		// impact.
	            		float posX = hit.transform.position.x;
	            		press.transform.position = new Vector3(posX, press.transform.position.y , press.transform.position.z);
	            		
	            		iTween.MoveTo(press, iTween.Hash("y", targetPos.transform.position.y ,"time",1,"easeType",iTween.EaseType.easeOutQuad));
	            		
	            		yield return new WaitForSeconds(1);
	            		
	            		pressSE.Play();
	            		star[i].SetActive(true);
	            		
	            		
	            		// With exactly three hats the belt stays stopped after each press and only
	            		// clicks reopen; otherwise the press's return also restarts belt and
	            		// sound.
	            		if(moveHat.Length == 3)
	            			iTween.MoveTo(press, iTween.Hash("y", originPos.transform.position.y,"time",1,"easeType",iTween.EaseType.linear, "oncomplete","ClickEnable", "oncompletetarget", gameObject));
	            		else
	            			iTween.MoveTo(press, iTween.Hash("y", originPos.transform.position.y,"time",1,"easeType",iTween.EaseType.linear, "oncomplete","MoveEnable", "oncompletetarget", gameObject));
	            		
	            		
	            		// Each hat's collider is disabled on its press, so cnt reaches
	            		// moveHat.Length only after every hat was hit once.
	            		if(cnt == moveHat.Length)
	            		{	           
	            			gcollider.collider.enabled = false;
	            			bTime = false;
	            			
	            			if(completeDialog != null)
	            				completeDialog.SetActive(true);
	            			
	            			yield return new WaitForSeconds(0.5f);
		            		iTween.MoveTo(hats, iTween.Hash("x", endPos.transform.position.x ,"time",endSpeed, "oncomplete","MoveEnd", "oncompletetarget", gameObject));            		
		            		
		            		// With three hats the belt was left stopped, so it is restarted for
		            		// the exit run.
		            		if(moveHat.Length == 3)
		            			MoveEnable();
		            	}
	            	}	            	
	            }
	            
	            // Checked for any raycast hit after the hat loop, so a CollisionBox-tagged object
	            // gives fail feedback.
	            if(hit.transform.gameObject.tag == "CollisionBox")
	            {
	            	failSE.Play();
	            	failAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	            }
			}
		}
	}
	
	void MovePosHat()
	{
		for(int i = 0; i < moveHat.Length; i++)
		{
			moveHat[i].transform.position = new Vector3(moveHat[i].transform.position.x + hatSpeed, moveHat[i].transform.position.y , moveHat[i].transform.position.z);		
		}
	}
	
	void ClickEnable()
	{
		bStart = true;		
	}
	
	void MoveEnable()
	{
		bMove = true;
		bStart = true;
		conveyor.animation.enabled = true;
		conveyorSE.Play();
	}
	
	void Move()
	{
		bMove = true;
		conveyor.animation.enabled = true;
		conveyorSE.Play();
	}
	
	void MoveEnd()
	{
		conveyorSE.Stop();
		conveyor.animation.enabled = false;
		hats.SetActive(false);
		if(nextStep != null)
			nextStep.SetActive(true);
		nowStep.SetActive(false);
	}
	
	void MoveDisable()
	{
		bMove = false;
		bStart = false;
		bTime = false;
		conveyorSE.Stop();
		conveyor.animation.enabled = false;
	}
	
	void EnableTimeCheck()
	{
		bTime = true;
	}
	
	void TimeCheck()
	{
		limitTime -= Time.deltaTime;
		// Example: waitTime 5 with no press shows the hand after 5 s, then again every 5 s; the
		// hint waits while input is closed.
		if(limitTime < 0  && bStart == true)
		{
			limitTime = waitTime;
			if(moveHat.Length != 3)
				waitDialog.SetActive(true);
			guideHand.SetActive(true);
		}
	}
}
