/*
 * Runs a drag-and-drop puzzle in which pieces are scattered over random slots and must be dragged
 * onto their goal markers. The per-frame state machine sets up the pieces and shows the intro and
 * tutorial, then idles until Set_eTouchListner switches it to TouchListener. TouchListener picks a
 * piece with a raycast and drags it under the cursor. On release it either snaps the piece home
 * through Goto_Success or sends it back with Goto_Back. Each successful drop lowers CompleteCount,
 * and at zero the End state hides the puzzle and shows the finished boat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GameController_206C2 : MonoBehaviour
{// ==== CLASS BEGIN ==========================
	
	public Camera 			targetCamera;  	// 2D用的 Camera
	
	e206C2GameControllerSTATE gameSTATE = e206C2GameControllerSTATE.eSetup;
	
	
	RaycastHit hit = new RaycastHit();
	GameObject hitGameObject;
	

	
	public GameObject[] 	pos_Figure; 

	public GameObject 		Boat_Object; 
	public GameObject 		Boat_Outline; 
	public GameObject 		GuideFigure_Object; 
	public GameObject 		PuzzleFigure_Object_Parent; 
	public GameObject[] 	PuzzleFigure_Object;  //6張圖
	public UnityScript.Lang.Array 		PuzzleFigure_Object_TempArray = new UnityScript.Lang.Array();	
	public GameObject 		tutorialFigure_Object;
	public GameObject 		tutorialGuide_Object;
	public GameObject 		tutorialHand_Object;
	
	public GameObject 		dialog_Start;     
	public GameObject 		dialog_End;     
	public GameObject 		sound_Good;     	
	public GameObject 		sound_Bad;     	
	public GameObject 		sound_Complete;     	
	public GameObject        sound_Drag;     

	//---- [私有變數] -------
	
	object ray;
    Transform target = null;
    Vector3 targetScreenPos;
    Vector3 targetOffset;
	
	bool onMouseDrag = false;	

	/// <summary>
	/// Correct drops still needed. Starting at 5, the fifth success brings it to 0 and triggers the
	/// end.
	/// </summary>
	int CompleteCount = 5;
	/////////////////////////
	
	public 	GameObject 		figureEffect;  
	
	public 	GameObject 		completeEffect;  
	
	//----------- 核心系統 --------
	public virtual void Start () {}
	public virtual void Update () { GameState(); }
	public virtual void GameState()
	{
		switch(gameSTATE)
		{
			case e206C2GameControllerSTATE.eNothing	:
			{
				break;
			}			

			case e206C2GameControllerSTATE.eSetup	:
			{
				CopyArray_PuzzleFigure_Object();//訂定陣列
				Set_PuzzleFigurePos();
				gameSTATE = e206C2GameControllerSTATE.eIntro;
				break;
			}
			
			case e206C2GameControllerSTATE.eIntro	:
			{
				dialog_Start.SetActive(true);//發布遊戲教學通知
				Play_Tutorial();//播放提示
				gameSTATE = e206C2GameControllerSTATE.eNothing;
				break;
			}

			case e206C2GameControllerSTATE.eTouchListner	:
			{
				TouchListener();
				break;
			}
			
			case e206C2GameControllerSTATE.eEnd	:
			{
				End();
				gameSTATE = e206C2GameControllerSTATE.eNothing;
				break;
			}						
		}
		
	}
	//----------- 核心功能 --------
	public virtual void TouchListener()
	{

		ray = targetCamera.ScreenPointToRay(Input.mousePosition);


        // A new grab only starts while no piece is held, so a second press cannot switch targets
        // mid-drag.
        if (null == target && Input.GetMouseButtonDown(0))
        {			
			onMouseDrag = true;
			
            if (Physics.Raycast((Ray)ray, out hit, 50))
            {			
				if(Time.timeScale == 0) return;//如果遊戲暫停了,就停止下行程序
						
                target = hit.transform;
				Vector3 targetPosition = target.gameObject.transform.position;
				// Shifts the held piece 0.1 toward negative z before its screen depth is taken, so
				// the drag keeps that depth.
				targetPosition.z = targetPosition.z-0.1f;
				target.gameObject.transform.position = targetPosition;
                targetScreenPos = targetCamera.WorldToScreenPoint(target.position);
                // The gap between the piece and the cursor point at the piece's depth is stored,
                // so the piece does not jump to centre itself under the cursor when dragging
                // starts.
                targetOffset =
                    target.position -
                    targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));

				//物件拖曳
				sound_Drag.SetActive(true);
            }
        }
        else if (target && Input.GetMouseButtonUp(0))
        {			
			onMouseDrag = false;
			
			// The drop is judged by plain 3D distance to the goal marker, z included. The drag
			// loop below uses the same 0.2 threshold for its highlight, so a piece released while
			// highlighted will snap.
			float distance = Vector3.Distance(target.gameObject.transform.position, target.gameObject.GetComponent<Figure_206C2>().Get_Success_FigurePosition()); //距離空間值
						
			if(distance <= 0.2f) //如果脫手的距離 < 某值, 則
			{
				Change_Color("normal",target.gameObject);
				target.gameObject.SendMessage("Goto_Success");
				
				CompleteCount--;
				if(CompleteCount <=0)
				{
					sound_Complete.SetActive(true);
					Set_eEnd();//發布通知程序
				}else
				{
					sound_Good.SetActive(true);
					CreateStarEffect(target.gameObject.transform.position, "figure");//如果成功了生成特效
				}

			}else
			{
				target.gameObject.GetComponent<Figure_206C2>().Goto_Back();
				sound_Bad.SetActive(true);
			}
			
            target = null;
        }

        if (target && onMouseDrag)
        {	//作拖曳相關參數的設定
		
            Vector3 currentScreen = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
            // Projecting the cursor at the depth recorded on grab and adding the stored offset
            // keeps the grab point under the cursor.
            Vector3 currentPosition = targetCamera.ScreenToWorldPoint(currentScreen) + targetOffset;
            target.position = currentPosition;	
			
			//計算碰撞到了沒
			float distance = Vector3.Distance(target.gameObject.transform.position, target.gameObject.GetComponent<Figure_206C2>().Get_Success_FigurePosition()); //距離空間值
	
	
			if(distance <= 0.2f)
			{
				Change_Color("highlight",target.gameObject); //如果碰撞到了變色
			}else
			{
				Change_Color("normal",target.gameObject); //如果沒碰撞到普通色
			}
        }		
		
	}
	
	/// <summary>
	/// Sets the material's _Color to light grey for "highlight" and mid grey for "normal". Any
	/// other string leaves the colour unchanged.
	/// </summary>
	public virtual void Change_Color(string s, GameObject target)
	{
		switch(s)
		{
			case "highlight" :
			{
				target.renderer.material.SetColor ("_Color" ,new Color(0.75f, 0.75f, 0.75f));
				break;
			}	
			
			case "normal" :
			{
				target.renderer.material.SetColor ("_Color" ,new Color(0.5f, 0.5f, 0.5f));
				break;
			}	
		}
	}
	
	//----------- 邏輯流程 --------
	public virtual void Set_eTouchListner()
	{
		gameSTATE = e206C2GameControllerSTATE.eTouchListner;
	}	
	
	public virtual void Set_eEnd()
	{
		gameSTATE = e206C2GameControllerSTATE.eEnd;
	}	
	
	//------- 配置功能 -------
	
	public virtual void CopyArray_PuzzleFigure_Object()
	{
		foreach(GameObject ui in PuzzleFigure_Object)
			PuzzleFigure_Object_TempArray.Push(ui.gameObject);
			
	}
	
	public virtual void Set_PuzzleFigurePos()
	{
		int i=0;//計數器
		// Each pass takes a random remaining piece and puts it on the next slot in pos_Figure
		// order, so the slots fill in order while the pieces arrive shuffled. pos_Figure needs at
		// least as many entries as PuzzleFigure_Object. For example, with six pieces the loop runs
		// six times and empties the pool.
		while(PuzzleFigure_Object_TempArray.length > 0)
		{
			int j = Random.Range(0,PuzzleFigure_Object_TempArray.length);
			GameObject myGameObject = (GameObject)PuzzleFigure_Object_TempArray[ j ];
			myGameObject.SetActive(true);
			myGameObject.transform.position = pos_Figure[i++].transform.position;
			// Goto_Back later returns the piece to this recorded slot.
			myGameObject.SendMessage("Set_BasePosition");//設置目標紀錄的座標

			PuzzleFigure_Object_TempArray.RemoveAt(j);
		}
		
	}
	
		/// <summary>
		/// "figure" spawns a copy of figureEffect with its prefab rotation and removes it after 5
		/// seconds. "finish" spawns completeEffect unrotated, plays the completion sound and
		/// removes it after 1 second. Other strings spawn nothing.
		/// </summary>
		public virtual void CreateStarEffect(Vector3 v, string s)
	{
		switch(s)
		{
			case "figure" :
			{
			    GameObject theEffect = Instantiate(figureEffect, v, figureEffect.gameObject.transform.rotation);
			    theEffect.SetActive( true );  
			    Destroy(theEffect, 5);			
				break;
			}				
			case "finish" :
			{
			    GameObject theEffect = Instantiate(completeEffect, v, Quaternion.identity);
				sound_Complete.SetActive(true); 
				theEffect.SetActive( true );  
				Destroy(theEffect, 1);		
				break;
			}	
		}

	}	
	
	public virtual void Play_Tutorial()
	{
		// After a 0.6 s delay the tutorial figure glides to the guide over 1 s, and iTween then
		// calls End_Tutorial on this controller.
		iTween.MoveTo(tutorialFigure_Object.gameObject,iTween.Hash("position", tutorialGuide_Object.transform.position,"time",1f,"delay",0.6f,"easeType",iTween.EaseType.linear, "oncomplete","End_Tutorial","oncompletetarget",this.gameObject));
	}
	
	public virtual IEnumerator End_Tutorial()
	{
		yield return new WaitForSeconds(0.5f);
		tutorialHand_Object.SetActive(false);
	}	
	
	public virtual void End()
	{
		dialog_End.SetActive(true);
		CreateStarEffect( completeEffect.gameObject.transform.position, "finish");
		GuideFigure_Object.SetActive(false);
		PuzzleFigure_Object_Parent.SetActive(false);
		Boat_Outline.SetActive(false);
		Boat_Object.SetActive(true);
	}//發布通知程序

	
	public virtual void Reload_Scene() { Application.LoadLevel(Application.loadedLevel); }	//重新讀取場景	
	
}
