/*
 * Holds shared mini-game state: the chosen cake name, a touch flag and the cake object that
 * Select04_Scene_Script reads through GetSelectedCakeObject to place its effect.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class miniGameMgr : MonoBehaviour
{
	public string 			userSelectedCake;
    public GameObject[] 	robotArm;
    public int 				gameStep;
    public bool 			isTouch;
    public Camera			targetCamera;
    public GameObject 		selectedCakeObject;
	
    public virtual void Start()
	{
		userSelectedCake = "none";
	}
	
    public virtual void Update()
	{
	}
	
    public virtual void setUserSelectedCake(string sItem)
	{
		userSelectedCake = sItem;
	}
	
    public virtual string getUserSelectedCake()
	{
		return userSelectedCake;
	}
	
    public virtual void EnableTouch()
	{
		isTouch = true;
	}
	
    public virtual void DisableTouch()
	{
		isTouch = false;
	}
	
    public virtual void SetSelectedCakeObject(GameObject targetObj)
	{
		selectedCakeObject = targetObj;
	}
	
    /// <summary>
    /// Returns whatever SetSelectedCakeObject last stored; before any call, it returns the object
    /// assigned in the inspector, if any.
    /// </summary>
    public virtual GameObject GetSelectedCakeObject()
	{
		return selectedCakeObject;
	}
	
    public virtual void Main()
	{
	}
}
