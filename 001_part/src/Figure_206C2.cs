/*
 * Moves one puzzle piece between its recorded start spot and its goal marker with iTween, and
 * switches its mesh collider off during each move. Set_BasePosition records the current spot and
 * has to run after the piece is placed. Goto_Back animates the piece back to that spot, and
 * End_Move turns the collider on again when that tween completes. Goto_Success leaves the collider
 * off, and nothing here turns it back on after a successful placement.
 */
using UnityEngine;
[System.Serializable]
public class Figure_206C2 : MonoBehaviour 
{ // ==== CLASS BEGIN ==========================
	
	public GameObject 		success_FigurePosition; 

	Vector3 myBase_Position;
	
	public virtual void Start () { Set_BasePosition(); }
	public virtual void Update () {}
	
	/////////// 核心功能
	public virtual void Set_BasePosition()
	{
		myBase_Position = transform.position;//登記原始座標
	}
	
	public virtual void Goto_Success()
	{
		MeshCollider mc = (MeshCollider)GetComponent(typeof (MeshCollider)); //關閉碰撞體
		mc.enabled = false;
		
		//因為場上的Boat已經擺設於Z=-10,故為了避免穿透到背板,所有的Figure置入位置皆要+2
		Vector3 successPosition = success_FigurePosition.transform.position;
		// This shifts the marker's own transform, so every call adds another 2 to its z.
		successPosition.z = successPosition.z+2;
		success_FigurePosition.transform.position = successPosition;
		
		//正解的海報置入座標 - itween線性
		iTween.MoveTo(this.gameObject,iTween.Hash("position", success_FigurePosition.transform.position,"time",0.05f,"easeType",iTween.EaseType.linear));
	}
	
	public virtual void Goto_Back()
	{
		MeshCollider mc = (MeshCollider)GetComponent(typeof (MeshCollider)); //關閉碰撞體
		mc.enabled = false;		
		
		//回到錯誤的海報置入座標 - itween線性
		iTween.MoveTo(this.gameObject,iTween.Hash("position", myBase_Position,"time",0.2f,"easeType",iTween.EaseType.linear,"oncomplete","End_Move","oncompletetarget",this.gameObject));
	}	
	//- 不接收碰撞體問題
	public virtual void End_Move()
	{
		MeshCollider mc = (MeshCollider)GetComponent(typeof (MeshCollider)); //開啟碰撞體
		mc.enabled = true;		
	}
	
	/////////////////
	public virtual Vector3 Get_Success_FigurePosition()
	{
		return success_FigurePosition.gameObject.transform.position;
	}
	
}
