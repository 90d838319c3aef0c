/*
 * Moves the hero across three lanes when the player taps the left or right touch pad. Taps are
 * read only while onTouch and onGuideTouch are both true, and both start false. Each move clears
 * onTouch, and the tween's oncomplete callback sets it again, so taps during the 0.15-second move
 * are ignored. The game manager calls Set_Touch_Disable and Aboid_Log here by SendMessage.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ep202C3_Touch_Mgr : MonoBehaviour
{
	public GameObject hero;
	
	public GameObject heroLeaf;
	
	public GameObject[] heroPosition;
	
	public Camera targetCamera;
	
	public GameObject[] touch_Button;
	
	public GameObject move_SE;
	
	private RaycastHit hit;
	
	private GameObject hitGameObject;
	
	private Ray ray;
	
	/// <summary>
	/// Index into heroPosition, kept within 0 to 2 by the move checks; starts at the middle lane.
	/// </summary>
	private int nowPosition = 1;
	
	private bool onTouch;
	
	private bool onGuideTouch;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if (onTouch && onGuideTouch) Touch_Listener();
	}
	
	public virtual void Touch_Listener()
	{
		if (Input.GetMouseButtonDown(0))
		{
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			// Hits count only within 100 units and are ignored while the game is paused (timeScale
			// 0); pads are recognised by object name.
			if (Physics.Raycast(ray, out hit, 100f))
			{
				if (Time.timeScale == 0) return;								
				hitGameObject = hit.transform.gameObject;
				var hitName = hitGameObject.name;
				if (hitName == "left_TouchPad")
				{
					Input_Left_Touch();
				}
				else if (hitName == "right_TouchPad")
				{
					Input_Right_Touch();
				}
			}
		}
	}
	
	public virtual void Input_Left_Touch()
	{		
		if (nowPosition > 0)
		{
			move_SE.SetActive(true);
			Set_Touch_Disable();
			nowPosition--;
			Vector3 v3Position = heroPosition[nowPosition].gameObject.transform.position;
			// The leaf goes to the lane position exactly, while the hero goes to the same x and z
			// with y fixed at 0.137, so the two arrive together after 0.15 s.
			iTween.MoveTo(heroLeaf.gameObject, iTween.Hash("position", v3Position, "time", 0.15f, "easeType", iTween.EaseType.linear));
			v3Position.y = 0.137f;
			iTween.MoveTo(hero.gameObject, iTween.Hash(
			                                           "position", v3Position, 
			                                           "time", 0.15f, 
			                                           "easeType", iTween.EaseType.linear, "oncomplete", "Set_Touch_Enable", "oncompletetarget", gameObject));
		}
	}
	
	public virtual void Input_Right_Touch()
	{		
		if (nowPosition < 2)
		{
			move_SE.SetActive(true);
			Set_Touch_Disable();
			nowPosition++;
			Vector3 v3Position = heroPosition[nowPosition].gameObject.transform.position;
			iTween.MoveTo(heroLeaf.gameObject, iTween.Hash("position", v3Position, "time", 0.15f, "easeType", iTween.EaseType.linear));
			v3Position.y = 0.137f;
			iTween.MoveTo(hero.gameObject, iTween.Hash(
			                                           "position", v3Position, 
			                                           "time", 0.15f, 
			                                           "easeType", iTween.EaseType.linear, "oncomplete", "Set_Touch_Enable", "oncompletetarget", gameObject));
		}
	}
	
	public virtual void Set_Touch_Enable()
	{
		onTouch = true;
		touch_Button[0].SetActive(true);
		touch_Button[1].SetActive(true);
	}
	
	public virtual void Set_Touch_Disable()
	{
		onTouch = false;
		touch_Button[0].SetActive(false);
		touch_Button[1].SetActive(false);
	}
	
	public virtual void Set_Guide_DisableTouch()
	{
		onGuideTouch = false;
	}
	
	public virtual void Set_Guide_EnableTouch()
	{
		onGuideTouch = true;
	}
	
	public virtual void Aboid_Log()
	{
		// Neither move method checks onTouch, so this works while input is locked: the hero steps
		// left from lane 1 or 2, and right from lane 0. Input returns after 0.5 s even though the
		// tween's callback also enables it.
		if (nowPosition > 0)
		{
			Input_Left_Touch();
		}
		else
		{
			Input_Right_Touch();
		}
		Invoke("Set_Touch_Enable", 0.5f);
	}
}
