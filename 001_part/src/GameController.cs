/*
 * Runs a tap-to-fly game. While touch listening is on, each tap lifts the bee by jumpDistance
 * through iTween; while ply mode is on and no jump is running, the bee sinks at downSpeed every
 * frame. Sinking below minY, or rising above maxY when limitYpos runs, clamps the bee and shows a
 * random fail dialog at most once per jump. TriggerListener handles contact with a spawned flower:
 * it shows the next success dialog, plays effects and sounds, and flies an effect to the current
 * hive cell. When that effect arrives, PlayHiveEffect lights the cell and advances completeCount,
 * and once all success dialogs are used, End stops flight, touch and scrolling and shows the end
 * scene.
 */
using UnityEngine;

/*

게임을 관리하기 위한 스크립트
*/
[System.Serializable]
public class GameController : MonoBehaviour {
	
	public GameObject bee;
	
	float minY = 0.2f;
	float maxY = 1.3f;
	
	/// <summary>
	/// True while a jump tween runs; Update sinks the bee only when this is false, so jumping and
	/// falling never act together.
	/// </summary>
	bool isJumpMode = false;
	/// <summary>
	/// Falling stays off until EnablePlyMode is called; Start and End both switch it off.
	/// </summary>
	bool isPlyMode = false;
	float downSpeed = 0.25f;
	public bool isTouchListener = false;
	float jumpDistance = 0.35f;
	
	public GameObject[] getEffect;
	public GameObject[] hiveCell;
	public GameObject[] hiveEffect;
	public GameObject[] successDialog;
	
	public WaitingMessage waitMessage;
	
	
	/// <summary>
	/// completeCount indexes successDialog, hiveCell and hiveEffect together, so those arrays are
	/// expected to line up.
	/// </summary>
	int completeCount = 0;
	bool isEnding = false;
	
	public GameObject stopMap;
	public GameObject endScene;
	
	public GameObject[] failDialog;
	
	public GameObject plySound;
	public GameObject effect01Sound;
	public GameObject effect02Sound;
	public GameObject jumpSound;
	public GameObject successSound;
	
	public GameObject gotoEndPosition;
	
	/// <summary>
	/// The minimum gap between accepted taps: after a tap at 1.0 s, a tap at 1.2 s is ignored (0.2
	/// &lt; 0.3) and one at 1.3 s is taken.
	/// </summary>
	float delayTime = 0.3f;
	float touchTime = 0f;
	
	/// <summary>
	/// A latch so the fail dialog shows at most once between jumps; BeeJump sets it again.
	/// </summary>
	bool isPlayFailDialog = true;
	// Use this for initialization
	public virtual void Start () {
		DisableJumpMode();
		DisablePlyMode();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		//flying condition of Bee
		if(isTouchListener && Input.GetMouseButtonDown(0))
		{	
			// Taps at or above maxY are ignored, so tapping can't push the bee higher.
			if(bee.transform.position.y < maxY){
			if(Time.time - touchTime >= delayTime) {
				touchTime = Time.time;
				BeeJump();
			}
			}
		}
		
		
		//descent condition of Bee
		if(isPlyMode == true && isJumpMode == false) BeeDown();
	}
	
	public virtual void TriggerListener ( Transform targetFlower ){
		
		
		// Matches the name Unity gives to clones of a prefab named "flower"; isEnding blocks
		// further scoring once End has run.
		if(targetFlower.gameObject.name == "flower(Clone)" && isEnding == false)
		{
			
			//SUccess dialog Action
		    successDialog[completeCount].SetActive(true);
		
			//Disable Trigger
		   (targetFlower.gameObject.GetComponent(typeof(SphereCollider)) as SphereCollider).enabled = false; 
		
		
			//Hit effect
	   GameObject hitFlowerEffect = Instantiate(getEffect[0], new Vector3(targetFlower.position.x - 0.1f, targetFlower.position.y + 1f, targetFlower.position.z), Quaternion.identity);
	   
	   // completeCount only advances when this tween completes, so a second flower hit during the
	   // 1 s flight uses the same dialog and hive cell index.
	   iTween.MoveTo(hitFlowerEffect.gameObject , iTween.Hash("position" , hiveCell[completeCount].gameObject.transform.position , "time" , 1f , "delay" , 0f , "islocal" , false , "easeType" , iTween.EaseType.easeOutCirc, "oncomplete" , "PlayHiveEffect", "oncompletetarget" , gameObject));
	   
	   	GameObject hitStar = Instantiate(getEffect[1], new Vector3(targetFlower.position.x - 0.25f, targetFlower.position.y + 1.3f, targetFlower.position.z), getEffect[1].transform.rotation);
		
		hitStar.SetActive(true);
	   
	   //success sound
	
		successSound.SetActive(true);
		effect01Sound.SetActive(true);
		effect02Sound.SetActive(true);
	   
	    //Zoom INOUT!
	    	ZoomInOut flowerZoom = targetFlower.gameObject.GetComponent(typeof(ZoomInOut)) as ZoomInOut;
	    	flowerZoom.Action();
	    
	   // Both effect objects are destroyed 1.1 s from now, just after the 1 s flight ends.
	   Destroy(hitFlowerEffect , 1.1f);
	   Destroy(hitStar , 1.1f);
			
		}
	
	}
	
	public virtual void PlayHiveEffect (){
		hiveCell[completeCount].SetActive(true);
		hiveEffect[completeCount].SetActive(true);
		
		completeCount++;
		
		if(completeCount >= successDialog.Length) End();
	}
	
	public virtual void BeeJump (){
		
		
		// A tap during a jump stops the running tween, so the new MoveBy starts from the current
		// height and jumps stack upward.
		if(isJumpMode == true) iTween.Stop(bee.gameObject);
		
		
		//Reset isPlayFailDialog Boolean
		isPlayFailDialog = true;
		
		EnableJumpMode();
		
		iTween.MoveBy(bee.gameObject, iTween.Hash("y" , jumpDistance , "time" , 0.3f , "delay" , 0f , "islocal" , false ,"easeType" , iTween.EaseType.easeOutCirc, "oncomplete" , "EndJump", "oncompletetarget" , gameObject)); 
		
		//Jump sound
		
		jumpSound.SetActive(true);
		
		waitMessage.WaitingRestart();
		
	}
	
	public virtual void EndJump (){
		DisableJumpMode();
	}
	
	public virtual void BeeDown (){
		
		// At 60 fps deltaTime is about 0.0167, so the bee drops about 0.0042 per frame, or 0.25
		// units per second.
		float go_Position = (bee.transform.position.y - downSpeed * Time.deltaTime);
		Vector3 beePosition = bee.transform.position;
		beePosition.y = go_Position;
		bee.transform.position = beePosition;
		// Below minY the bee is held at minY; PlayFailDialog is then called every frame, but the
		// latch shows the dialog only once.
		if(bee.transform.position.y < minY) {
			beePosition = bee.transform.position;
			beePosition.y = minY;
			bee.transform.position = beePosition;
			PlayFailDialog();
		}
		
	}
	
	/// <summary>
	/// If the bee is above maxY, this clamps it to maxY, ends any jump and shows the fail dialog.
	/// </summary>
	public virtual void  limitYpos (){
		if(bee.transform.position.y > maxY) 
		{
			iTween.Stop(bee.gameObject);
			
			Vector3 beePosition = bee.transform.position;
			beePosition.y = maxY;
			bee.transform.position = beePosition;
			EndJump();
			
			PlayFailDialog();
		}
	}
	
	public virtual void PlayFailDialog (){
		
		if(isPlayFailDialog == true)
		{
		// The integer Random.Range excludes its maximum, so any index from 0 to Length-1 can be
		// picked.
		failDialog[Random.Range(0 , failDialog.Length)].SetActive(true);
		isPlayFailDialog = false;
		}
	}
	
	public virtual void End (){
		isEnding = true;
		
		
		// With ply mode and touch listening both off, the bee neither falls nor jumps after the
		// game ends.
		DisablePlyMode();
		
		//map stopscrolling
		stopMap.SetActive(true);
		
		DisableTouchListener();
		
		gotoEndPosition.SetActive(true);
		
		
		endScene.SetActive(true);
		
		
		
	}
	
	
	
	
	public virtual void DisableJumpMode (){isJumpMode = false;}
	public virtual void EnableJumpMode (){isJumpMode = true;}
	public virtual void DisablePlyMode (){isPlyMode = false;}
	public virtual void EnablePlyMode (){isPlyMode = true;}
	
	public virtual void DisableTouchListener (){isTouchListener = false;}
	public virtual void EnableTouchListener (){isTouchListener = true;}
	
}
