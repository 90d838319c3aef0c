/*
 * Tweens the camera between three preset views, each over 2 s of movement and 2 s of rotation.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class s208C3_Camera_Controller : MonoBehaviour {
	public Transform topDownT;
	public Transform middleT;
	public Transform farT;
	Array arrCameraRotation;

	public s208C3_Camera_Controller()
	{
		arrCameraRotation = new Array();
	}

	/// <summary>
	/// The pushes fill indices 0, 1 and 2 with x-angles of 85, 34 and -5 degrees for the top-down,
	/// middle and far views. The Goto methods index this array, so they need Start to have run
	/// first.
	/// </summary>
	public virtual void Start () 
	{
		arrCameraRotation.Push(new Vector3(85 ,0,0 ));
		arrCameraRotation.Push(new Vector3(34 ,0,0 ));
		arrCameraRotation.Push(new Vector3(-5 ,0,0 ));
	}
	
	public virtual void Update () {
	
	}
	
	public virtual void Goto_TopDown_View() 
	{
		iTween.MoveTo(gameObject, topDownT.position, 2.0f);
		iTween.RotateTo(gameObject, iTween.Hash("rotation",arrCameraRotation[0],"time", 2));
	}
	
	public virtual void Goto_Middle_View() 
	{
		iTween.MoveTo(gameObject, middleT.position, 2.0f);
		iTween.RotateTo(gameObject, iTween.Hash("rotation",arrCameraRotation[1],"time", 2));
	}
	
	public virtual void Goto_Far_View() 
	{
		iTween.MoveTo(gameObject, farT.position, 2.0f);
		iTween.RotateTo(gameObject, iTween.Hash("rotation",arrCameraRotation[2],"time", 2));
	}
	
	public virtual void Main () {}
}
