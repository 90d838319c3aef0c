/*
 * Runs one tap test. Enabling the object starts startAction and the wait timer. While bStart is
 * set, a left press raycasts up to 100 units. A Player-tagged hit succeeds: it stops clicks and
 * the timer, disables that collider and runs successAction. CollisionBox hits count as misses. The
 * first miss runs failAction and blocks clicks until EnableClick, and later misses run failAction2
 * while clicks stay on.
 */
using UnityEngine;

public class gameManager_s105c3 : MonoBehaviour
{
	private Ray ray;
	private RaycastHit hit;
	private GameObject hitGameObject;

    public Camera cam;
	public GameObject startAction;
	public GameObject successAction;
	public GameObject failAction;
	
	public GameObject failAction2;
	
   
	public bool bStart;
  
	public GameObject guideHand1;
	public GameObject guideHand2;
	public AudioSource clickSE;
	
	private float limitTime;
	public float waitTime;
	
	public GameObject waitDialog;
	
	public bool bTime = true;

    public virtual void OnEnable()
	{
		startAction.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		limitTime = waitTime;
	}


   public virtual void Update ()
    {
	 if(bStart)  ClickCheck();
	 if (bTime)  TimeCheck();
    }
	
	
	public virtual void  ClickCheck (){
		if(Input.GetMouseButtonDown(0)){
       
		  ray = cam.ScreenPointToRay(Input.mousePosition);
          if(Physics.Raycast(ray, out hit, 100)){
			 if(hit.transform.gameObject.tag == "Player"){
				   bStart = false;
				   bTime = false;
				  
				   hit.transform.gameObject.collider.enabled = false;
				   clickSE.Play();
				   successAction.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
				   
				   guideHand1.SetActive(false);
				   guideHand2.SetActive(false);
			 }
			 else  if(hit.transform.gameObject.tag == "CollisionBox"){
				   // Each miss also restarts the wait countdown from waitTime.
				   f_cnt++;
				   
				   if(f_cnt ==  1 ){
						bStart = false;
				
				        limitTime = waitTime;
				   
				        clickSE.Play();
				        failAction.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
						 guideHand1.SetActive(false);
				   		 guideHand2.SetActive(false);
				   }else if(f_cnt > 1){
					   	limitTime = waitTime;
					   	failAction2.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
					   
				   }
			}
		}
	   }
   }
   
  public virtual void  EnableClick (){
	bStart = true;

  }
  
   public virtual void  EnableTimeCheck ()
	  {
		  bTime = true;

	  }  
  public virtual void  TimeCheck (){
		limitTime -= Time.deltaTime;
		
		// The dialog only opens while clicks are enabled. For example, with waitTime 5, if the
		// count passes zero while clicks are blocked, it keeps falling below zero. The dialog then
		// opens on the first frame after EnableClick.
		if(limitTime < 0 && bStart){
			limitTime = waitTime;
			waitDialog.SetActive(true);
		}
	}
	
	/// <summary>
	/// Counts CollisionBox hits since the component was created. Nothing here resets it.
	/// </summary>
	public int f_cnt = 0;
}
