/*
 * Anchors the object to the nearer horizontal screen edge: at Start it finds which half of the
 * screen it is in, takes the world point at that edge at the same screen height and depth, insets
 * it by half its renderer width plus offsetXPos, then tweens or snaps there. MoveOriginPos returns
 * it to that stored point.
 */
using UnityEngine;

public class UIRatioMgr_141C1 : MonoBehaviour {
	
	
	public float offsetXPos = 0.0f;
	public Camera cam = null;
	public float bMovetime = 1.5f;
	public bool bMove;
	public AudioSource moveSE;
	Vector3 itemBackSettingWorldPoint;
	void Start () {
		Vector3 itemScreenPoint = cam.WorldToScreenPoint(transform.position);
		itemBackSettingWorldPoint = Vector3.zero;
		// For a 1024-pixel-wide screen, an object left of x=512 anchors to the left edge,
		// otherwise to the right.
		if(itemScreenPoint.x<Screen.width/2)
		{
			itemBackSettingWorldPoint = cam.ScreenToWorldPoint(new Vector3(0,itemScreenPoint.y,itemScreenPoint.z))+cam.transform.right*(renderer.bounds.size.x/2+offsetXPos);
			
		}
		else
		{
			itemBackSettingWorldPoint = cam.ScreenToWorldPoint(new Vector3(Screen.width,itemScreenPoint.y,itemScreenPoint.z))-cam.transform.right*(renderer.bounds.size.x/2+offsetXPos);
		}
		
		if(bMove)
		{
			if(moveSE != null){
				moveSE.Play();
			}
			iTween.MoveTo(gameObject, iTween.Hash("position", itemBackSettingWorldPoint,"time" ,bMovetime));
			
		}
		else
		{
			transform.position = itemBackSettingWorldPoint;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void MoveOriginPos()
	{
		if(bMove)
		{
			iTween.MoveTo(gameObject, iTween.Hash("position", itemBackSettingWorldPoint,"time" ,bMovetime));
		}
		else
		{
			transform.position = itemBackSettingWorldPoint;
		}
	}
}
