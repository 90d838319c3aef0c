/*
 * Runs a recognition game in which a shuffled list of game indices 0 to 2 is built on setup. Each
 * outside call to Set_ePickGame shows the start prompt for the next index and advances stage.
 * While the touch state is active, tapping star_glowy, star_pinwheel or star_shout zooms that star
 * and compares its index with the current entry. A match shows the success object and stops the
 * reminder timer; a miss plays the error sound and restarts the timer. PickGame shows the end
 * scene once stage reaches CompleteCount.
 */
using UnityEngine;

[System.Serializable]
public class Game_Controller_206C2G2 : MonoBehaviour
{// ==== CLASS BEGIN ==========================
	
	e206C2G2GameControllerSTATE gameSTATE = e206C2G2GameControllerSTATE.eSetup;
	
	RaycastHit hit = new RaycastHit();
	GameObject hitGameObject;
	
	object ray;
    Transform target = null;
    Vector3 targetScreenPos;
    Vector3 targetOffset;	
	
	public Camera 		targetCamera;  	// 2D用的 Camera  

	public GameObject 		dialog_Intro;     //標題告示
	public GameObject[] 	dialog_Waiting;     	//等待迴圈，配合ArrayList randomStageArray;
	
	public GameObject[]		game_Start;  //遊戲開始的提示

	public GameObject[] star_Zoom;
	public GameObject[] game_Success;  
	public GameObject glowy_game_Success;  

	public GameObject 		end_Scene; 

	public GameObject 		sound_Bad; 
	
	//----
	uint _TOTALSTAGE = 3;
	
	/// <summary>
	/// Holds CompleteCount game indices. Entry stage - 1 is the game currently being played.
	/// </summary>
	UnityScript.Lang.Array randomStageArray = new UnityScript.Lang.Array();//關卡隨機陣列
	public int 	CompleteCount; //完成的個數
	int 		stage = 0; // 當前的關卡數	
	
	//----------- 核心系統 --------
	public virtual void Start () {}
	public virtual void Update () { GameState(); }
	public virtual void GameState()
	{
		switch(gameSTATE)
		{
			case e206C2G2GameControllerSTATE.eNothing	:
			{
				break;
			}			

			case e206C2G2GameControllerSTATE.eSetup	:
			{
				CreateRandomStage(CompleteCount);
				gameSTATE = e206C2G2GameControllerSTATE.eIntro;
				break;
			}
			
			case e206C2G2GameControllerSTATE.eIntro	:
			{
				dialog_Intro.SetActive(true);//遊戲Start告示
				gameSTATE = e206C2G2GameControllerSTATE.eNothing;
				break;
			}
			
			case e206C2G2GameControllerSTATE.ePickGame	:
			{
				PickGame();
				gameSTATE = e206C2G2GameControllerSTATE.eNothing;
				break;
			}

			case e206C2G2GameControllerSTATE.eTouchListner	:
			{
				TouchListener();
				break;
			}
			
			case e206C2G2GameControllerSTATE.eEnd	:
			{
				End();
				gameSTATE = e206C2G2GameControllerSTATE.eNothing;
				break;
			}						
		}
		
	}
	//----------- 核心功能 --------
	public virtual void TouchListener()
	{	

		ray = targetCamera.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonDown(0) )
        {
            if (Physics.Raycast((Ray)ray, out hit, 50))
            {	
				if(Time.timeScale == 0) return;//如果遊戲暫停了,就停止下行程序
				
				target = hit.transform;
				
				//判斷物件
				switch(target.name)
				{
					case "star_glowy" :
					{
						//-zoom
						star_Zoom[0].SetActive(true);
						
						//----判斷隨機數(第一組陣列為0)
						if( (int)randomStageArray[ stage - 1 ] == 0 )
						{
							//------------成功時
							if(stage <= 3)
								game_Success[ (int)randomStageArray[ stage - 1 ] ].SetActive(true);
							else
								glowy_game_Success.SetActive(true);
							
							Waiting_Stop();	
							Set_eNothing();						
						}else
						{
						//------------錯誤時
							sound_Bad.SetActive(true);
							Waiting_Restart();	
						}
						
						break;
					}

					case "star_pinwheel" :
					{
						//-zoom
						star_Zoom[1].SetActive(true);
						
						//----判斷隨機數(第二組陣列為1)
						if( (int)randomStageArray[ stage - 1 ] == 1 )
						{
							//------------成功時
							game_Success[ (int)randomStageArray[ stage - 1 ] ].SetActive(true);
							Waiting_Stop();	
							Set_eNothing();	
						}else
						{
						//------------錯誤時
							sound_Bad.SetActive(true);
							Waiting_Restart();
						}
						
						break;
					}

					case "star_shout" :
					{
						//-zoom
						star_Zoom[2].SetActive(true);
						
						//----判斷隨機數(第三組陣列為2)
						if( (int)randomStageArray[ stage - 1 ] == 2 )
						{
							//------------成功時
							game_Success[ (int)randomStageArray[ stage - 1 ] ].SetActive(true);
							Waiting_Stop();	
							Set_eNothing();	
						}else
						{
						//------------錯誤時		
							sound_Bad.SetActive(true);
							Waiting_Restart();	
						}
						
						break;
					}
				}
			}  
        }		
		
	}	
	
	//----------- 核心功能 --------	
	public virtual void Set_eNothing()
	{
		gameSTATE = e206C2G2GameControllerSTATE.eNothing;
	}
	
	public virtual void Set_ePickGame()
	{
		gameSTATE = e206C2G2GameControllerSTATE.ePickGame;
	}	
	
	public virtual void Set_eTouchListner()
	{
		gameSTATE = e206C2G2GameControllerSTATE.eTouchListner;
	}	
	
	public virtual void Set_eEnd()
	{
		gameSTATE = e206C2G2GameControllerSTATE.eEnd;
	}	
	
	//------- 配置功能 -------
	public virtual void CreateRandomStage(int i)
	{
		int n=0;//函數容器
		int m=0;
		int p=0;
		
		int tempCompleteCount = CompleteCount;//留備份稍後重置用
		
		// Splits CompleteCount into groups of at most three, each a shuffle of 0 to p-1, so every
		// game appears once per full group. For example, 5 gives one shuffle of 0,1,2 and then one
		// of 0,1, such as 2,0,1,1,0. A count of 0 or less adds nothing, and PickGame then ends at
		// once.
		while(tempCompleteCount > 0)
		{
			if(tempCompleteCount >= _TOTALSTAGE) p = (int)_TOTALSTAGE;
			else p = tempCompleteCount;
	
			int[ ] RandomArray = new int [ p ]; 
			RandomArray = Shuffle(p);

			tempCompleteCount = tempCompleteCount - p;
			for( n=0; n<RandomArray.Length; n++)
			{
				randomStageArray.Push( RandomArray[n] );			
			}	
		}
	}
	
	public virtual void PickGame()
	{
		// With CompleteCount 5, the first five calls start games using entries 0 to 4, and the
		// sixth call shows the end scene.
		if(stage >= CompleteCount) End();//遊戲結束
		else
		{	
			//----呼叫遊戲內容
			switch( (int)randomStageArray[ stage++ ]  )
			{
				case 0 :
				{
					game_Start[ 0 ].SetActive(true);//呼叫遊戲
					break;
				}
				case 1 :
				{
					game_Start[ 1 ].SetActive(true);//呼叫遊戲
					break;
				}					
				case 2 :
				{
					game_Start[ 2 ].SetActive(true);//呼叫遊戲
					break;
				}					
			}
		}
	}	
	
	///////////////// 讀秒系統
	public virtual void Waiting_Start()
	{
		// Shows the waiting dialog for the current game if nothing cancels it within 10 seconds.
		Invoke("Waiting_Dialog", 10);
	}
	
	public virtual void Waiting_Restart()
	{
		// Cancelling first leaves at most one pending reminder, so each wrong tap restarts the
		// full 10 seconds.
		if(IsInvoking("Waiting_Dialog")) CancelInvoke("Waiting_Dialog");
		Invoke("Waiting_Dialog", 10);
	}
	
	public virtual void Waiting_Stop()
	{
		CancelInvoke("Waiting_Dialog");
	}
	
	public virtual void Waiting_Dialog()
	{
		//----呼叫遊戲內容
		switch( (int)randomStageArray[ stage - 1 ]  )
		{
			case 0 :
			{
				dialog_Waiting[ 0 ].SetActive(true);//呼叫遊戲
				break;
			}
			case 1 :
			{
				dialog_Waiting[ 1 ].SetActive(true);//呼叫遊戲
				break;
			}					
			case 2 :
			{
				dialog_Waiting[ 2 ].SetActive(true);//呼叫遊戲
				break;
			}					
		
		}		
	}	
	
	/////////////////////// 特效系統
	
	public virtual void CreateStarEffect(Vector3 v, string s)
	{
	}

	
	public virtual int[] Shuffle(int size)
	{
		int[ ] tempArray = new int [ size ]; //建立陣列
		int m;
		int n, temp;//函數容器
		for(n=0; n<size; n++)
		{
			tempArray[ n ] = n;//初始值
		}
		
		//////////// 亂數演算
		for(n=0; n<(tempArray.Length); n++)//Shuffle
		{
			// Random.Range with ints excludes the upper bound, so m runs from 0 to n. Example for
			// size 3: start with [0,1,2]; at n=1, m=0 gives [1,0,2]; at n=2, m=1 gives [1,2,0].
			m = Random.Range(0, n + 1);//產生0 ~ 當前值的亂數
			temp = tempArray[ m ];
			tempArray[ m ] = tempArray[ n ];
			tempArray[ n ] = temp;
		}
		
		return tempArray;
	}	
	
	
	public virtual void End() { end_Scene.SetActive(true);}//發布通知程序

	
	public virtual void Reload_Scene() { Application.LoadLevel(Application.loadedLevel); }	//重新讀取場景	
	
}
