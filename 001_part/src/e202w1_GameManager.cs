/*
 * Runs a tap round over four named animal objects. A tap on one disables its collider, counts
 * CompleteCount down, shows its dialog, hides its touch effect and makes it jump. The jump moves
 * it to jumpPosition over 0.5 s, then shrinks it to 60 percent while moving it to the landing slot
 * given by the new count. Input stays off until the jump's oncomplete calls Finish_Jump. That call
 * reopens listening or, once the count reaches zero, shows the ending dialog.
 */
using System;
using UnityEngine;

[Serializable]
public class e202w1_GameManager
	: MonoBehaviour
{
	 private e202w1GameSTATE gameSTATE = e202w1GameSTATE.eSetup;
	 private RaycastHit hit;
	 private GameObject hitGameObject= null;
	 private object ray;
	public Camera targetCamera;
	/// <summary>
	/// Starts at 4, one per animal. After each tap it also indexes landingPosition, so
	/// landingPosition needs at least as many entries as its starting value.
	/// </summary>
	public int CompleteCount= 4;
	public GameObject jumpPosition;
	public GameObject[] landingPosition;
	public GameObject[] touchEffect;
	public GameObject cow_Dialog;
	public GameObject duck_Dialog;
	public GameObject pig_Dialog;
	public GameObject sheep_Dialog;
	public GameObject ending_Dialog;
	 public virtual void Start()
		{
		return;
		}
	 public virtual void Update()
		{
		GameState() ;
		return;
		}
	 public virtual void GameState()
		{
		switch ( gameSTATE )
		{
			// eNothing and eInputTouched do nothing, while eEnd shows the ending dialog once and
			// drops to eNothing.
			case e202w1GameSTATE.eNothing:{
			return;
			}			 case e202w1GameSTATE.eSetup:{
			gameSTATE = e202w1GameSTATE.eTouchListner;
			break;
			}			 case e202w1GameSTATE.eTouchListner:{
			TouchListener() ;
			break;
			}			 case e202w1GameSTATE.eInputTouched:{
			return;
			}			 case e202w1GameSTATE.eEnd:{
			ending_Dialog.SetActive( true );
			gameSTATE = e202w1GameSTATE.eNothing;
			break;
			}		}
		return;
		}
	 public virtual void TouchListener()
		{
		if ( Input.GetMouseButtonDown( 0 ) )
		{
			ray = targetCamera.ScreenPointToRay( Input.mousePosition );
			if ( Physics.Raycast( (Ray)ray, out hit, 100f ) )
			{
				// Taps are ignored while the game is paused with timeScale 0.
				if ( Time.timeScale == 0 )
				{
					return;
				}
				hitGameObject = hit.transform.gameObject;
				switch ( hitGameObject.name )
				{
					case "puzzle_cow_3d_001_e202w1":{
					// The collider is disabled so the same animal cannot be tapped twice, and
					// eNothing blocks all taps during the jump.
					hit.collider.enabled = false;
					CompleteCount--;
					gameSTATE = e202w1GameSTATE.eNothing;
					cow_Dialog.SetActive( true );
					this.touchEffect[0].SetActive( false );
					Jump( hitGameObject ) ;
					break;
					}					 case "puzzle_duck_3d_001_e202w1":{
					hit.collider.enabled = false;
					CompleteCount--;
					gameSTATE = e202w1GameSTATE.eNothing;
					duck_Dialog.SetActive( true );
					this.touchEffect[1].SetActive( false );
					Jump( hitGameObject ) ;
					break;
					}					 case "puzzle_pig_3d_001_e202w1":{
					hit.collider.enabled = false;
					CompleteCount--;
					gameSTATE = e202w1GameSTATE.eNothing;
					pig_Dialog.SetActive( true );
					this.touchEffect[2].SetActive( false );
					Jump( hitGameObject ) ;
					break;
					}					 case "puzzle_sheep_3d_001_e202w1":{
					hit.collider.enabled = false;
					CompleteCount--;
					gameSTATE = e202w1GameSTATE.eNothing;
					sheep_Dialog.SetActive( true );
					this.touchEffect[3].SetActive( false );
					Jump( hitGameObject ) ;
					break;
					}				}
			}
		}
		return;
		}
	 public virtual void Jump(GameObject targetObj)
		{
		iTween.MoveTo( targetObj.gameObject, iTween.Hash( new object[]{ "position",jumpPosition.gameObject.transform.position,"time",0.5f,"easeType",iTween.EaseType.linear } ) );
		iTween.ScaleTo( targetObj.gameObject, iTween.Hash( new object[]{ "x",( targetObj.gameObject.transform.localScale.x * 0.6f ),"y",( targetObj.gameObject.transform.localScale.y * 0.6f ),"z",( targetObj.gameObject.transform.localScale.z * 0.6f ),"time",0.5f,"delay",0.5f,"easetype","linear" } ) );
		// Example: the first tap drops the count from 4 to 3, so that animal lands at
		// landingPosition[3], and the fourth lands at index 0.
		iTween.MoveTo( targetObj.gameObject, iTween.Hash( new object[]{ "position",landingPosition[CompleteCount].gameObject.transform.position,"time",0.5f,"delay",0.5f,"easeType",iTween.EaseType.linear,"oncomplete","Finish_Jump","oncompletetarget",this.gameObject } ) );
		return;
		}
	 public virtual void Finish_Jump()
		{
		// The game ends when the count is zero; otherwise taps resume.
		if ( CompleteCount <= 0 )
		{
			gameSTATE = e202w1GameSTATE.eEnd;
		}
		else
		{
			gameSTATE = e202w1GameSTATE.eTouchListner;
		}
		return;
		}
	 public virtual void Main()
		{
		return;
		}
}
