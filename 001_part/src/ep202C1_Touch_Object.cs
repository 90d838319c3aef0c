/*
 * Shows success_Action when the mouse is released after the object has been dragged more than 0.5
 * units from where it started, on x or y. The start position is recorded once, in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class ep202C1_Touch_Object : MonoBehaviour
{
	Vector3 basePosition;
	bool completeTouch;
	public GameObject success_Action;
	public GameObject chicken_Object;
	
	public void Start ()
	{
		basePosition = gameObject.transform.position;
		completeTouch = false;
	}
	
	public void Update ()
	{

	}
	
	public void OnMouseDrag ()
	{
		// For example, with a base x of 1.0, any x above 1.5 or below 0.5 sets the flag. Nothing
		// here sets it back to false, so once the object has moved far enough, every later release
		// counts as a success.
		if( ( basePosition.x + 0.5f < gameObject.transform.position.x ) || ( basePosition.x - 0.5f > gameObject.transform.position.x ) )		// 범위를 두어서 좌표가 딱 맞지 않더라도 움직여주도록 한다.
			completeTouch = true;
		if( ( basePosition.y + 0.5f < gameObject.transform.position.y ) || ( basePosition.y - 0.5f > gameObject.transform.position.y ) )	
			completeTouch = true;
	}
	
    public void OnMouseDown()
    {
        if(Time.timeScale == 0) return;
        CancelInvoke();
    }
    
	public void OnMouseUp ()
	{
        if(Time.timeScale == 0) return;
	    if(completeTouch)
    	    success_Action.SetActive(true);
	}
}
