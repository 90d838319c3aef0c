/*
 * Toggles the camera between following the ghost, by parenting under ghostHierarchy, and returning
 * under CameraHierarchy.
 */
using UnityEngine;

[System.Serializable]
public class Camera_s210C1 : MonoBehaviour 
{
	public Transform ghostHierarchy;
	public Transform CameraHierarchy;
	public Camera_s210C1()
	{
	}

	public virtual void Start () {}
		
	public virtual void Update () {}

	public virtual void SetFollowGhost() {	transform.parent = ghostHierarchy.transform;}
	
	public virtual void UnSetFollowGhost() {	transform.parent = CameraHierarchy.transform;}
		
	public virtual void Main () {}
}
