/*
 * Runs a click-to-find scene. `Start` fires `startActionItem` and blocks touch until
 * `SetIsTouchEnable` is called. While touch is enabled, `Update` raycasts each click and keeps the
 * hit object only if it is tagged `CollisionBox`. `SetTargetCamera` then matches that object by
 * name to fire the action item at the same index in the parallel arrays, and counts answer hits.
 * Once every answer is counted, the ending runs once. Between clicks, `WaitActionCheck` fires
 * `waitActionItem` each time `waitDelayTime` seconds pass without a reset.
 */
using UnityEngine;

[System.Serializable]
public class Controller_ClickMove_E201_W4_ispy_key : MonoBehaviour {
	
	public GameObject moveCharacter;
	
	public GameObject[] actionItem_FindInteractionItems;
	
	public GameObject[] interactionItems;
	
	public GameObject actionItem_Ending;
	
	public GameObject[] actionItem_GimmickInteractionItems;
	
	public GameObject[] gimmickInteractionItems;
	
	public GameObject[] answerItems;
	
	public GameObject startActionItem;
	
	public GameObject waitActionItem;
	public float waitDelayTime;
	
	public GameObject touchInduceEff;
	
	/// <summary>
	/// Ensures the ending action starts only once, even if `SetTargetCamera` is called again after
	/// all answers are found.
	/// </summary>
	bool bItemEnd = false;
	
	/// <summary>
	/// Written only by `Update`. It is set on a `CollisionBox` hit and cleared on any other hit; a
	/// click that hits nothing leaves the previous value.
	/// </summary>
	GameObject targetObject;
	
	int findCount = 0;
	
	bool isTouchEnable = false;
	
	/// <summary>
	/// The start of the current idle interval, compared against `waitDelayTime` in
	/// `WaitActionCheck`.
	/// </summary>
	float checkTime;
	
	// Use this for initialization
	public virtual void Start () {
		
		findCount = 0;
		startActionItem.SendMessage( "ActionStart", SendMessageOptions.DontRequireReceiver );
		
		SetIsTouchDisable();
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		if ( Input.GetMouseButtonDown(0) && isTouchEnable ) 
		{
			Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition );
			RaycastHit hit = new RaycastHit ();
			
			if ( Physics.Raycast ( ray, out hit ) ) 
			{
				// Returning here while paused also skips `WaitActionCheck` for this frame.
				if(Time.timeScale == 0)
					return;
				
				if ( touchInduceEff.activeSelf ) {
					SetTouchInduceEffDisable();
				}
				
				// check tag
				if ( hit.transform.tag == "CollisionBox" ) 
				{
					targetObject = hit.transform.gameObject;
				}
				else 
				{
					// if input target is not collision box
					targetObject = null;
				}
			}
		}
		
		WaitActionCheck();
	}
	
	public virtual void SetTargetCamera()
	{
		// check hit collider
		if ( targetObject != null ) 
		{	
			int i = 0;
			
			foreach ( GameObject g in interactionItems )
			{
				if ( targetObject.name == g.name ) 
				{
					// `actionItem_FindInteractionItems` must be index-aligned with
					// `interactionItems`; only the first name match fires.
					actionItem_FindInteractionItems[ i ].SendMessage( "ActionStart", SendMessageOptions.DontRequireReceiver );
					break;
				}
				
				i++;
			}
			
			i = 0;
			
			foreach ( GameObject g in gimmickInteractionItems )
			{
				if ( targetObject.name == g.name ) 
				{
					actionItem_GimmickInteractionItems[ i ].SendMessage( "ActionStart", SendMessageOptions.DontRequireReceiver );
					break;
				}
				
				i++;
			}
			
			
			// Each call whose target name matches an answer adds one to `findCount`; the first
			// match ends the scan.
			foreach ( GameObject g in answerItems )
			{
				if ( targetObject.name == g.name )
				{
					findCount++;
					break;
				}
			}
			
			// For example, with 3 answer items, the ending activates on the call that brings
			// `findCount` to 3.
			if( !bItemEnd && findCount == answerItems.Length )
			{
				bItemEnd = true;
				
				actionItem_Ending.SetActive(true);
				
				actionItem_Ending.SendMessage( "ActionStart", SendMessageOptions.DontRequireReceiver );
			}
		}
	}
	
	public virtual void WaitActionCheck()
	{
		// Example: with `checkTime` 10 and `waitDelayTime` 5, the wait action fires at time 15 and
		// the interval restarts from there.
		if ( checkTime + waitDelayTime <= Time.time && isTouchEnable ) 
		{
			SetCheckTimeNow();
			
			waitActionItem.SendMessage( "ActionStart", SendMessageOptions.DontRequireReceiver );
		}
	}
	
	public virtual void SetIsTouchEnable()
	{
		// Once all answers are found, touch is not re-enabled and the idle timer is not restarted.
		if(findCount != answerItems.Length)
		{
			SetCheckTimeNow();
			isTouchEnable = true;
			if ( moveCharacter ) moveCharacter.SendMessage( "SetIsTouchEnable", SendMessageOptions.DontRequireReceiver );
		}
	}
		
	public virtual void SetIsTouchDisable()
	{
		isTouchEnable = false;
		if ( moveCharacter ) moveCharacter.SendMessage( "SetIsTouchDisable", SendMessageOptions.DontRequireReceiver );
	}
	public virtual void SetCheckTimeNow()
	{
		checkTime = Time.time;
	}
	
	
	public virtual void SetTouchInduceEffEnable()
	{
		// `Random.Range(1, 5)` on ints yields 1 to 4, and `"D2"` pads the number, so one of four
		// `OriginPos` objects is chosen.
		touchInduceEff.transform.position = GameObject.Find( "treasure_key" + Random.Range ( 1, 5 ).ToString ( "D2" ) + "OriginPos" ).transform.position;
		
		// Lowers the effect by the vertical span between the two backup markers, e.g. origin y 5,
		// up 3, down 1 gives y 3.
		float yPosition = touchInduceEff.transform.position.y - ( GameObject.Find ( "itemBackUpPos" ).transform.position.y - GameObject.Find ( "itemBackDownPos" ).transform.position.y );
		Vector3 position = touchInduceEff.transform.position;
		position.y = yPosition;
		touchInduceEff.transform.position = position;
		
		// Then nudges the effect 0.3 units to the right.
		float xPosition = touchInduceEff.transform.position.x + 0.3f;
		position = touchInduceEff.transform.position;
		position.x = xPosition;
		touchInduceEff.transform.position = position;
		
		touchInduceEff.SetActive(true);
	}
	
	public virtual void SetTouchInduceEffDisable()
	{
		touchInduceEff.SetActive(false);
	}
}
