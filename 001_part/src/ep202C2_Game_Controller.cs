/*
 * Runs a three-question game as a state machine that is stepped once per frame. eStart fills in
 * the expected answers, places the hippos at shuffled positions and moves to eQuestion. eQuestion
 * shows the current question scene and then parks in eNothing until Set_eTouchListner is called.
 * While in eTouchListner, Drag_Listener handles each frame: a correct drop moves the hippo onto
 * the stage, advances questionNumber, and schedules isEnding. isEnding then returns to eQuestion,
 * or goes to eSuccessStep1 after the third answer.
 */
using System;
using UnityEngine;

[Serializable]
public class ep202C2_Game_Controller : MonoBehaviour
{
	/// <summary>
	/// Starting in eStart makes the first Update run the setup branch exactly once.
	/// </summary>
	private ep202C1GameSTATE gameSTATE = ep202C1GameSTATE.eStart;
	private RaycastHit hit;
	private GameObject hitGameObject ;
	private Ray ray;
	private GameObject nowSelectObject;
	/// <summary>
	/// The expected object name for each question index, compared on release with the name of the
	/// dragged object.
	/// </summary>
	private string[] goodAnsure = new string[3];
	private Vector3 scaleVector;
	private int questionNumber;
    private Vector3 targetScreenPos;
    private Vector3 targetOffset;
    private bool onMouseDrag;
	public GameObject[] hippo;
	public GameObject[] stage;
	public GameObject[] question_Scene;
    public GameObject success_Step1_Dialog;
    /// <summary>
    /// Filled with three positions in eStart and emptied by Random_Hippo_Position as it hands them
    /// out.
    /// </summary>
    public UnityScript.Lang.Array hippo_Position = new UnityScript.Lang.Array();
    public Camera targetCamera;
	public GameObject stage_Center_Position;
	public GameObject stage_Right_Position;
	public GameObject selectFail;
	public GameObject effect01; 
	public GameObject successSound; 
	public AudioClip move_SE; 
	public GUIText debug_Text; 
	// Use this for initialization
	public void Start ()
	{
	}
	
	// Update is called once per frame
	public void Update ()
	{			
		GameState();
	}
	
	public void GameState() {
		switch(gameSTATE)
		{
		    case ep202C1GameSTATE.eNothing:
				break;
			case ep202C1GameSTATE.eStart:
			{
				Input.multiTouchEnabled = false;
				questionNumber = 0;
				goodAnsure[0] = "hippo_Big";
				goodAnsure[1] = "hippo_medium";
				goodAnsure[2] = "hippo_Small";
				hippo_Position.Push(new Vector3(-4.193f,  0.1f,  -15.3f));
				hippo_Position.Push(new Vector3(-2.545f,  0.1f,	 -15.3f));
				hippo_Position.Push(new Vector3(-0.712f,  0.1f,  -15.3f));
				Random_Hippo_Position();
				nowSelectObject = null;
				gameSTATE = ep202C1GameSTATE.eQuestion;
				break;
			}
			case ep202C1GameSTATE.eQuestion:
			{
				// questionNumber has already been advanced by a correct drop before this state
				// comes back around.
				question_Scene[questionNumber].SetActive(true);
				gameSTATE = ep202C1GameSTATE.eNothing;
				break;
			}
		    case ep202C1GameSTATE.eTouchListner:
				Drag_Listener();
		        break;
		    case ep202C1GameSTATE.eSuccessStep1:
		 		success_Step1_Dialog.SetActive( true );
		        gameSTATE = ep202C1GameSTATE.eNothing;
		        break;
		}
	}
	
	public void Random_Hippo_Position()
	{
		int i = 0;
		for(i=0; i<hippo.Length; i++)
		{
			// Range with integer arguments excludes the maximum, and each chosen entry is removed.
			// With three positions the picks come from 0..2, then 0..1, then 0, so no two hippos
			// share a spot.
			int r = UnityEngine.Random.Range(0, hippo_Position.length);
			hippo[i].gameObject.transform.position = (Vector3)hippo_Position[r];
			
			// Sent after the move, so the receiver sees the shuffled position.
			hippo[i].gameObject.SendMessage( "SaveBasePosition" );
			hippo_Position.RemoveAt(r);
		}
	}
	
	public void Set_eNothing()
	{
		gameSTATE = ep202C1GameSTATE.eNothing;
	}
	
	public void Set_eTouchListner()
	{
		gameSTATE = ep202C1GameSTATE.eTouchListner;
	}
	
	public void Touch_Listener()
	{
		if(Input.GetMouseButtonDown(0))
		{
		    ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		    if(Physics.Raycast(ray, out hit, 100.0f))
		    {
		        if(Time.timeScale == 0) return;
		        hitGameObject = hit.transform.gameObject;
		        switch(hitGameObject.name)
		        {
			        case "hippo_Big":
			        {
	 		        	return;
			        }
			        case "hippo_Medium":
		 	        {
			        	return;
			        }
			        case "hippo_Small":
		 	        {
		 	        	return;
		 	        }
  			        case "grass_Big":
			        {
			        	return;
			        }
    		    }
    		}
  		}	
	}
	
	public void Drag_Listener()
	{
		// A new drag can start only when nothing is selected. onMouseDrag is set even if the ray
		// hits nothing.
		if(Input.GetMouseButtonDown(0) && nowSelectObject == null)
	    {
	    	ray = targetCamera.ScreenPointToRay(Input.mousePosition);
	    	onMouseDrag = true;
	    	if(Physics.Raycast(ray, out hit, 50.0f))
	    	{
	    		if( hit.transform.gameObject.name == "hippo_Big" || hit.transform.gameObject.name == "hippo_medium" || hit.transform.gameObject.name == "hippo_Small")
	    		{
	    			if(Time.timeScale == 0) return;
	    			nowSelectObject = hit.transform.gameObject;
		    		targetScreenPos = targetCamera.WorldToScreenPoint(nowSelectObject.gameObject.transform.position);
		    		// The offset keeps the point that was grabbed under the cursor, so the object
		    		// does not jump. Reusing the object's screen depth keeps it at the same camera
		    		// distance while it is dragged.
		    		targetOffset = nowSelectObject.gameObject.transform.position - targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
		    	}
		    }
	    }
	    else if(Input.GetMouseButtonUp(0) && nowSelectObject)			// 마우스를 떼면 moving에 false로 하여 다시 입력을 받을 준비를 한다.
	    {
	    	onMouseDrag = false;
			// 정답을 입력했는지 확인한다.
			if( nowSelectObject.gameObject.name.ToString() == goodAnsure[questionNumber].ToString() )
			{
				// 위치를 확인한다.
				if(nowSelectObject.gameObject.transform.position.x >= -3.0f) 
				{
					if(nowSelectObject.gameObject.transform.position.x <= -1.2f) 
					{
						// The drop window is x from -3.0 to -1.2 and z from -18.66 to -16.22. For
						// example, (-2.0, y, -17.0) passes, while x -1.0 falls through to the
						// failure branch.
						if(nowSelectObject.gameObject.transform.position.z <= -16.22f) 
						{
							if(nowSelectObject.gameObject.transform.position.z >= -18.66f) 
							{
								iTween.MoveTo(nowSelectObject.gameObject,
										iTween.Hash(
											"x" , stage_Center_Position.gameObject.transform.position.x,
											"y" , 0.25f,
											"z" , stage_Center_Position.gameObject.transform.position.z,
											"time" , 0.5f,
											"easetype" , "easeOutSine"
									));
								// questionNumber still holds the answered index here. The
								// post-increment below passes stage[n] and then raises it, so
								// Exit_With_Stage already sees n+1.
								stage[questionNumber].gameObject.SendMessage("SizeDown"); 
								Success_Effect();
								
								Exit_With_Stage(nowSelectObject.gameObject, stage[questionNumber++].gameObject);						// 동물과 함께 퇴장
								// eNothing stops drag input during the one-second wait, after
								// which isEnding chooses the next state.
								Set_eNothing();
								Invoke("isEnding", 1.0f);	
								nowSelectObject = null;
								return;
							}	
						}	
					}	
				}	
			}
			// Reached by any release of a selected object whose name is wrong or whose position is
			// outside the window.
			selectFail.SetActive(true);
			nowSelectObject.SendMessage("gotoBackPosition");
			nowSelectObject = null;
	    }
	    // 버벅이는것을 해결하기 위해서 Update로 검사한다.
	    if(nowSelectObject && onMouseDrag)			// 선택된 오브젝트가 있고 에니메이션(moving)이 아닐때 3d로 만들어줌(ray)
	    {
	    	Vector3 t = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
	    	Vector3 targetPosition = targetCamera.ScreenToWorldPoint(t) + targetOffset;
	    	nowSelectObject.gameObject.transform.position = targetPosition;
		
			float temp;
			temp = targetPosition.z;
			targetPosition = nowSelectObject.gameObject.transform.position;
			targetPosition.z = temp;
			nowSelectObject.gameObject.transform.position = targetPosition;			
	    }
	}
	
	public void Exit_With_Stage(GameObject hippo, GameObject stage)
	{
		// The z offset grows by 1.5 per answer. After the first correct answer questionNumber is
		// 1, so the pair lands 1.5 beyond stage_Right_Position.
		Vector3 tempVectorPosition 		= stage_Right_Position.gameObject.transform.position;
		tempVectorPosition.y			= 0.2f;
		tempVectorPosition.z			= tempVectorPosition.z+(1.5f*questionNumber);
		iTween.MoveTo(hippo.gameObject, tempVectorPosition, 3.0f);
		// The stage follows to the same x and z, 0.3 below the hippo's height.
		tempVectorPosition.y			= 0.2f-0.3f;
		iTween.MoveTo(stage.gameObject, tempVectorPosition, 3.0f);
		audio.PlayOneShot(move_SE);
	}
	
	public void Success_Effect()
	{
		// 사운드 추가	
		successSound.SetActive(true);
		
		// Each clone is destroyed after 2 seconds, so repeated successes do not pile up copies.
		GameObject g = Instantiate(effect01, new Vector3(0.0f, -50.0f, 5.0f), Quaternion.identity);
		g.SetActive(true);
		GameObject.Destroy(g, 2.0f);
	}
	
	public void isEnding()
	{
		// Three correct answers lead to the final dialog. Fewer go back to showing the next
		// question.
		if(questionNumber >= 3)
		{
			gameSTATE = ep202C1GameSTATE.eSuccessStep1;			
		}
		else
		{
			gameSTATE = ep202C1GameSTATE.eQuestion;			
		}		
	}
}
