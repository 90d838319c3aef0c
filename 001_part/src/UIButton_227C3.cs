/*
 * Flashes a button. OpaqueButton sets material alpha to 1 and schedules TranslucentButton to drop
 * it to 0.4 after 0.3 seconds. A pending fade is cancelled first, so repeated presses keep the
 * button opaque until 0.3 s after the last press.
 */
using UnityEngine;

[System.Serializable]
public class UiButton_227C3 : MonoBehaviour 
{
	public GameController_227C3 gameController;
	public WaitingMessage waitMessage;
	public GameObject touchSound;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	public virtual void TranslucentButton ()
	{
		float alpha = 0.4f;
		Color tempColor = gameObject.transform.renderer.material.color;
		
		tempColor.a = alpha; 
		
		gameObject.transform.renderer.material.color = tempColor;
	}
	
	public virtual void OpaqueButton ()
	{
		if(IsInvoking("TranslucentButton"))
		{
			CancelInvoke("TranslucentButton");
		}
		float alpha = 1.0f;
		Color tempColor = gameObject.transform.renderer.material.color;
		
		tempColor.a = alpha; 
		
		gameObject.transform.renderer.material.color = tempColor;
		
		Invoke("TranslucentButton", 0.3f);
	}
}
