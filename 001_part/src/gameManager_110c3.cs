/*
 * Runs a stamping round in setPos.Length turns: input opens when ClickEnable sets bStart, and each
 * click on one of the stamp objects records its index in SetNum[turn]. That index picks the left
 * and right stamp pieces, which drop onto setPos[turn] and setPos2[turn]; a second later two
 * copies of setObj at that index are placed there and the pieces rise again. Input reopens for
 * each next turn until every position is used.
 */
using UnityEngine;
using System.Collections;

public class gameManager_110c3 : MonoBehaviour
{
	private Ray ray;
	private RaycastHit hit;
	private GameObject hitObj;
	
	public Camera cam;
	public bool bStart = false;
	public GameObject[] stamp;
	public GameObject[] moveStampLeft;
	public GameObject[] moveStampRight;
	public GameObject stampOriginPos;
	private int turn = 0;
	/// <summary>
	/// Must hold at least setPos.Length entries; setPos2 is read with the same turn index.
	/// </summary>
	public int[] SetNum;
	public GameObject[] setObj;
	public GameObject[] setPos;
	public GameObject[] setPos2;
	public GameObject SuccessAction;
	public GameObject failAction;
	public GameObject TwinkleAction;

	private GameObject clone;
	private GameObject clone2;
		
	public GameObject StartDialog;
	
	
	
	void Start()
	{
		StartDialog.SetActive(true);
	}
	
	void Update()
	{
		if(bStart)
		{
			StartCoroutine(ClickCheck());
		}
	}
	
	IEnumerator ClickCheck()
	{
	    if(Input.GetMouseButtonDown(0))
	    {
	    	ray = cam.ScreenPointToRay(Input.mousePosition);
	        if(Physics.Raycast(ray, out hit, 100))
	        {
	            for(int i = 0; i < stamp.Length; i++)
	            {
	            	if(hit.transform.gameObject == stamp[i])
	            	{	           
	            		hitObj = hit.transform.gameObject;
	            		
	            		TwinkleAction.SendMessage("TwinkleStop", SendMessageOptions.DontRequireReceiver);
	            		
	            		// Example: clicking stamp[2] on turn 0 stores 2, so moveStampLeft[2],
	            		// moveStampRight[2] and setObj[2] are used at setPos[0] and setPos2[0].
	            		SetNum[turn] = i;
	            		
	            		// Cleared before the first yield so the ClickCheck copies Update starts
	            		// each frame stay idle during this turn.
	            		bStart = false;
	            		
	            		StampMoveDown();
	            		
	            		yield return new WaitForSeconds(1);
	            		
	            		
	            		// The star stamp keeps rotation (270, 0, 0); any other stamp is also
	            		// turned 180 degrees about y.
	            		if(hitObj.name == "_stamp_star")
	            		{
	            			clone = Instantiate(setObj[SetNum[turn]], setPos[turn].transform.position , Quaternion.Euler(270, 0, 0));
	            			clone2 = Instantiate(setObj[SetNum[turn]], setPos2[turn].transform.position , Quaternion.Euler(270, 0, 0));
	            		}
	            		else
	            		{
	            			clone = Instantiate(setObj[SetNum[turn]], setPos[turn].transform.position , Quaternion.Euler(270, 180, 0));
	            			clone2 = Instantiate(setObj[SetNum[turn]], setPos2[turn].transform.position , Quaternion.Euler(270, 180, 0));
	            		}
	            		
	            		if(clone != null && clone2 != null)
	            		{
	            			clone.SetActive(true);
	            			clone2.SetActive(true);
	            		}
	            		
	            		// Runs before turn++ because StampMoveUp reads SetNum[turn] to pick the
	            		// pieces that just came down.
	            		StampMoveUp();
	            		
	            		TwinkleAction.SendMessage("TwinkleStop", SendMessageOptions.DontRequireReceiver);
	            		
	            		turn++;

	            		if(turn == setPos.Length)
	            		{
	            			bStart = false;
	            		}
	            		else
	            		{
	            			bStart = true;
	            		}
	            	}	         
	            }   
		   	}
		}
	}    
	
	void StampMoveDown()
	{
   		// Only x is aligned at once; the drop to the target y is then tweened over 0.5 s, inside
   		// the one-second wait in ClickCheck.
   		moveStampLeft[SetNum[turn]].transform.position = new Vector3(setPos[turn].transform.position.x, moveStampLeft[SetNum[turn]].transform.position.y , moveStampLeft[SetNum[turn]].transform.position.z);	            			
   		moveStampRight[SetNum[turn]].transform.position = new Vector3(setPos2[turn].transform.position.x, moveStampRight[SetNum[turn]].transform.position.y , moveStampRight[SetNum[turn]].transform.position.z);
	
		iTween.MoveTo(moveStampLeft[SetNum[turn]], iTween.Hash("y", setPos[turn].transform.position.y,"time",0.5f,"easeType",iTween.EaseType.easeOutQuad));		
		iTween.MoveTo(moveStampRight[SetNum[turn]], iTween.Hash("y", setPos2[turn].transform.position.y,"time",0.5f,"easeType",iTween.EaseType.easeOutQuad));		
	}
	
	void StampMoveUp()
	{
		// The pieces stay down one more second, then rise to stampOriginPos height in 0.5 s.
		iTween.MoveTo(moveStampLeft[SetNum[turn]], iTween.Hash("y", stampOriginPos.transform.position.y , "delay", 1,"time",0.5f,"easeType",iTween.EaseType.linear));		
   		iTween.MoveTo(moveStampRight[SetNum[turn]], iTween.Hash("y", stampOriginPos.transform.position.y , "delay", 1,"time",0.5f,"easeType",iTween.EaseType.linear));
	}
	
	void ClickEnable()
	{
		bStart = true;		
	}
}
