/*
 * On start, finds the GameObject named UI and destroys it.
 */
using UnityEngine;

[System.Serializable]
public class s208C3_Destroy_Table : MonoBehaviour {

	public s208C3_Destroy_Table()
	{
	}
	
	public virtual void Start ()
	{
		 Destory_Table();
	}
	
	public virtual void Update () {}
	
	public virtual void Destory_Table ()
	{
		GameObject tempObject = GameObject.Find("UI");
		
		Destroy(tempObject);
	}

	public virtual void Main () {}
}
