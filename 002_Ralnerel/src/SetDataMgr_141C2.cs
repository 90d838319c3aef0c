/*
 * Finds a scene object by name at start, hides it, parents it under parentsObj and copies
 * setTrans's placement onto it; the other methods show, hide or destroy it, switching tempObj
 * instead once it is gone.
 */
using UnityEngine;

public class SetDataMgr_141C2 : MonoBehaviour {
	public GameObject parentsObj;

	private GameObject roadObj;
	public GameObject tempObj;
	public string findObjName;
	public Transform setTrans;

	// Use this for initialization
	void Start () 
	{
		roadObj = GameObject.Find(findObjName);
		roadObj.tag = "DontDestroyObject";
		roadObj.SetActive(false);
		roadObj.transform.parent = parentsObj.transform;
		// Position is copied in world space, while scale and rotation are copied as local values
		// under the new parent.
		roadObj.transform.position = setTrans.transform.position;
		roadObj.transform.localScale = setTrans.transform.localScale;
		roadObj.transform.localEulerAngles = setTrans.transform.localEulerAngles;		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ActiveObj()
	{
		if(roadObj != null)
		{
			roadObj.SetActive(true);
		}
		else if(roadObj == null)
		{
			tempObj.SetActive(true);
		}
	}

	void DeactiveObj()
	{
		if(roadObj != null)
		{
			roadObj.SetActive(false);
		}
		else if(roadObj == null)
		{
			tempObj.SetActive(false);
		}
	}

	void DestroyObj()
	{
		if(roadObj != null)
		{
			Destroy(roadObj);
		}
	}
}
