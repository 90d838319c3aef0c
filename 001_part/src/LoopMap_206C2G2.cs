/*
 * Scrolls a set of background pieces left every frame to form an endless strip, with a small state
 * machine ramping the scroll speed. eSetup starts the ramp when autoStart is set. Set_Start and
 * Set_Stop change dynamicSpeed by smoothValue per frame until it reaches speed or zero.
 */
using UnityEngine;

[System.Serializable]
public class LoopMap_206C2G2 : MonoBehaviour 
{ // ==== CLASS BEGIN ==========================

	e206C2G2MapControllerSTATE gameSTATE = e206C2G2MapControllerSTATE.eSetup;//狀態機
	
	public GameObject[]	mapObject;  
	public float swapXpos = -49.1f;//重置座標點
	public float reSetXpos = 68.8f;//離幕後重置的座標點
	public float speed = 30; 
	float dynamicSpeed;
	
	public bool 	autoStart = true;
	public float smoothValue = 0.07f;	
	
	//---------- 生命週期
	public virtual void Start () {}
	public virtual void Update () 
	{
		GameState();
		MoveMap(); //地圖捲動
	} 	
	
	//---------- 狀態機
	public virtual void GameState()
	{
		switch(gameSTATE)
		{
			case e206C2G2MapControllerSTATE.eNothing :
			{
				break;
			}
			
			case e206C2G2MapControllerSTATE.eSetup :
			{
				if(autoStart) gameSTATE = e206C2G2MapControllerSTATE.eSmoothStart;
				else gameSTATE = e206C2G2MapControllerSTATE.eNothing;
				break;
			}
			
			case e206C2G2MapControllerSTATE.eSmoothStart :
			{
				dynamicSpeed += smoothValue;
				// The ramp counts frames, not time: going from 0 at 0.07 per frame takes about 429
				// frames to reach 30.
				if(dynamicSpeed >= speed) gameSTATE = e206C2G2MapControllerSTATE.eNothing;
				break;
			}
			
			case e206C2G2MapControllerSTATE.eSmoothStop :
			{
				dynamicSpeed -= smoothValue;
				if(dynamicSpeed <= 0) 	gameSTATE = e206C2G2MapControllerSTATE.eNothing;
				break;
			}
		}	
	}
	
	public virtual void Set_Start()
	{
		gameSTATE = e206C2G2MapControllerSTATE.eSmoothStart;
	}
	
	public virtual void Set_Stop()
	{
		gameSTATE = e206C2G2MapControllerSTATE.eSmoothStop;		
	}	
	
	//------- 核心功能: 地圖控制系統
	public virtual void MoveMap()
	{
		// For example, at speed 30 with a 0.02 s frame, each piece moves 0.6 units.
		float travelp = Time.deltaTime*dynamicSpeed;
		
		foreach(GameObject ui in mapObject)
		{
			//如果到達指定座標點,則將該物件設置回重置座標點,以形成無限背景
			if(ui.transform.position.x <= swapXpos)
			{
				Vector3 uiPosition = ui.transform.position;
				uiPosition.x  = reSetXpos;
				ui.transform.position = uiPosition;		
			}
			
			ui.transform.Translate(-travelp, 0, 0);
		}
	}
}
