/*
 * Gives an object a scale pulse. StartZoomAction grows it by 1.3 over a quarter second, then
 * scales it back to the size recorded in Start. In dragMode, a mouse press enlarges it and release
 * restores that size.
 */
using UnityEngine;

[System.Serializable]
public class star_zoom_206C1 : MonoBehaviour 
{ // ==== CLASS BEGIN ==========================
	
	//--------- 私有變數 -------
	Vector3 baseScale;
	/// <summary>
	/// Set on the first mouse press and reported by Get_Seleted. Nothing in this class sets it back
	/// to false after Start.
	/// </summary>
	bool isSelected;
	
	public bool 		dragMode;
	
	//-------- 生命週期 -------	
	public virtual void Start ()
	{
		baseScale =  transform.gameObject.transform.localScale; //登記物件原始大小
		isSelected = false;		
	}
	public virtual void Update () 
	{
	}
	
	public virtual void StartZoomAction()
	{
		//發出zoom事件
		iTween.ScaleBy( gameObject, iTween.Hash("x", 1.3f, "y", 1.3f ,"z", 1.3f, "time", 0.25f, "easeType", iTween.EaseType.easeInQuad )); 
		iTween.ScaleTo( gameObject, iTween.Hash("x", baseScale.x , "y", baseScale.y ,"z",  baseScale.z, "time", 0.25f, "delay", 0.25f, "easeType", iTween.EaseType.easeOutQuad )); 
	}
	
	//------- 實體按下 -------
	public virtual void OnMouseDown()
	{
		//設置可拖曳物件
		isSelected = true;
		
		if(dragMode)
			iTween.ScaleBy( gameObject, iTween.Hash("x", 1.3f, "y", 1.3f ,"z", 1.3f, "time", 0.1f, "easeType", iTween.EaseType.easeInQuad )); 
		
	}
	
	public virtual void OnMouseUp()
	{
		if(dragMode)//取得拖曳狀態
			iTween.ScaleTo( gameObject, iTween.Hash("x", baseScale.x , "y", baseScale.y ,"z",  baseScale.z, "time", 0.25f, "easeType", iTween.EaseType.easeOutQuad )); 
	}
	
	//--------	
	public virtual bool Get_Seleted()
	{
		return isSelected;
	}
	
  }
