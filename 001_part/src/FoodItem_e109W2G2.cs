/*
 * Lets a food object be marked selected, tweened back to its local origin or out to a table point,
 * and have its collider switched on or off.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class FoodItem_e109W2G2 : MonoBehaviour
{
	public Transform baseMovePoint;
	public Transform myParent;

	public Vector3 tableScale;

	bool isSelected;

	public virtual void Start()
	{}

	public virtual void Update()
	{}

	public virtual void SetSelectedBoolean(bool b)
	{
		isSelected = b;
	}
	
	public virtual bool GetSelectedBoolean()
	{
		return isSelected;
	}

	public virtual void ReturnBasePosition()
	{
		// Moves to local (0,0,0), the parent's origin, over 0.5 seconds.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true, "easeType", iTween.EaseType.linear));
	}

	public virtual void GotoTablePosition(Vector3 v)
	{
		// Uses a world position and also rescales to tableScale in the same 0.5 seconds.
		iTween.MoveTo(gameObject, iTween.Hash("position", v, "time", 0.5f, "islocal", false, "easeType", iTween.EaseType.linear));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", tableScale, "time", 0.5f, "easeType", iTween.EaseType.linear));
	}

	public virtual Transform GetBaseMovePoint()
	{
		return baseMovePoint;
	}

	public virtual Transform GetMyParent()
	{
		return myParent;
	}

	public virtual void SetCollider(bool b)
	{
		// Only the first match is changed: a SphereCollider if present, otherwise a BoxCollider;
		// with neither, nothing happens.
		if((SphereCollider)gameObject.GetComponent(typeof(SphereCollider)))
		{
			((SphereCollider)gameObject.GetComponent(typeof(SphereCollider))).enabled = b;
		}
		else if((BoxCollider)gameObject.GetComponent(typeof(BoxCollider)))
		{
			((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = b;
		}
	}
}
