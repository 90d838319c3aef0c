/*
 * Runs the stage flow of a drawing game as a per-frame state machine in which each state acts once
 * and then falls back to eNothing. eSetup fills a pool with the ordered stage objects, and eIntro
 * shows the start dialog. After that, outside calls to Setup_Stage move play forward.
 * StartRandomGame activates a randomly drawn stage and raises stage; the free-draw stage and then
 * the end dialog follow.
 */
using UnityEngine;

[System.Serializable]
public class GameController_206C1 : MonoBehaviour
{// ==== CLASS BEGIN ==========================
	
	
	e206C1GameControllerSTATE gameSTATE = e206C1GameControllerSTATE.eSetup;
	
	public GameObject[] 	gameOrderDrawStage; 
    public UnityScript.Lang.Array 		gameRandomObject = new UnityScript.Lang.Array();
	public GameObject 		gameFreeDrawStage;  
	public GameObject 		dialog_Start;     
	public GameObject 		dialog_End;     
	
	/// <summary>
	/// Only StartRandomGame and the case 2 branch of Setup_Stage raise this value, so it reaches 3
	/// after two random stages and the free stage.
	/// </summary>
	int 		stage; // ==== 當前關卡數 ============

	//----------- 核心系統 --------
	public virtual void Start () {}
	public virtual void Update () { GameState(); }
	public virtual void GameState()
	{
		switch(gameSTATE)
		{
			case e206C1GameControllerSTATE.eNothing	:
			{
				break;
			}
			case e206C1GameControllerSTATE.eSetup	:
			{
				RandomArraySetup();//建立關卡隨機陣列
				gameSTATE = e206C1GameControllerSTATE.eIntro;
				break;
			}	
			case e206C1GameControllerSTATE.eIntro	:
			{
				dialog_Start.SetActive(true);//發布遊戲教學通知
				gameSTATE = e206C1GameControllerSTATE.eNothing;//(所有關卡的開始都在 OrderStage) 但因為第一關有特別的遊戲教學,故必須要透過這道程序
				break;
			}
			
			case e206C1GameControllerSTATE.eOrderStage	:
			{
				StartRandomGame();
				gameSTATE = e206C1GameControllerSTATE.eNothing;
				break;
			}						
			
			case e206C1GameControllerSTATE.eFreeStage	:
			{
				gameFreeDrawStage.SetActive(true);//發布自由繪圖關卡遊戲開始通知
				gameSTATE = e206C1GameControllerSTATE.eNothing;
				break;
			}				
			
			case e206C1GameControllerSTATE.eEnd	:
			{
				End();
				gameSTATE = e206C1GameControllerSTATE.eNothing;
				break;
			}									
		}
		
	}
	
	public virtual void Setup_Stage()
	{
		// stage counts stages started, so 0 and 1 open random stages, 2 opens free drawing
		// and 3 ends; other values do nothing.
		switch(stage)
		{
			case 0 : 
			{
				Set_eOrderStage();
				break;
			}
			
			case 1 : 
			{
				Set_eOrderStage();
				break;
			}					
			
			case 2 : 
			{
				Set_eFreeStage();
				stage ++ ;
				break;
			}					
			
			case 3 : 
			{
				Set_eEnd();
				break;
			}					
		}
		
	}
	public virtual void Set_eOrderStage(){ gameSTATE = e206C1GameControllerSTATE.eOrderStage; }	
	public virtual void Set_eFreeStage(){ gameSTATE = e206C1GameControllerSTATE.eFreeStage; }		
	public virtual void Set_eEnd(){ gameSTATE = e206C1GameControllerSTATE.eEnd; }		
	public virtual int Get_Stage(){ return stage;}	
	
	//----------- 核心功能 --------	
	public virtual void RandomArraySetup()
	{
		foreach(GameObject ui in gameOrderDrawStage)
			gameRandomObject.Push(ui.gameObject);
	}//建立遊戲物件隨機陣列

	public virtual void StartRandomGame()
	{
		// The int overload of Random.Range excludes its upper bound, so i lies between 0 and
		// length-1. Removing the entry afterwards keeps the same stage from being drawn twice.
		int i = Random.Range(0, gameRandomObject.length);	
		GameObject myGameObject = (GameObject)gameRandomObject[i];
		this.gameRandomObject.RemoveAt(i);
		this.stage ++ ;
		myGameObject.SetActive(true);
	}//更換關卡程序	
	
	public virtual void End() { dialog_End.SetActive(true);}//發布通知程序
	
	/// <summary>
	/// Reloads the currently loaded scene, which also resets the state machine and the pool to
	/// their initial values.
	/// </summary>
	public virtual void Reload_Scene() { Application.LoadLevel(Application.loadedLevel); }	//重新讀取場景	

}
