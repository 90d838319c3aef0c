/*
 * Places a scene-surviving object once, when this component starts, rather than on every scene
 * change. Start looks the object up by DontDestroyObjectName unless a reference is already set,
 * then moves it onto the object named MovePointName. CreateDonDestroyObject clones a template,
 * names and tags the clone, marks it to survive loads and hides the template.
 */
using UnityEngine;

public class Find_DontDestroyObject : MonoBehaviour
{
	public GameObject DonDestroyObject = null;			//scene 전환시 Don't Destroy OnLoad 할 object....
	public Transform MovePoint = null;					//이동할 위치...
	
	public string DontDestroyObjectName = string.Empty;
	public string MovePointName = string.Empty;
	
	//--------------------------------------------------------------------------------
	void Start()
	{
		// Positioning is tried only when the object was found; a failed lookup is logged and
		// nothing moves.
		if(FindDonDestroyObject())
		{
			if(SetMovePoint(MovePointName))
				Debug.Log("CheckObject_DontDestroy :: Start = " + DontDestroyObjectName + " Finded!!!");
			else
				Debug.Log("CheckObject_DontDestroy :: Start = " + DontDestroyObjectName + " not Finded....");
		}
	}
	
	
	//--------------------------------------------------------------------------------
	void Update()
	{
	}
	
	//--------------------------------------------------------------------------------
	private bool FindDonDestroyObject()
	{
		// A reference set beforehand is reused; otherwise GameObject.Find looks for an active
		// object with that name.
		if(DonDestroyObject == null)
		{
			GameObject tempObj = null;
			tempObj = GameObject.Find(DontDestroyObjectName);
			
			if(tempObj != null)
			{
				DonDestroyObject = tempObj;
				Debug.Log("CheckObject_DontDestroy :: " + DontDestroyObjectName + " Finded....");
				return true;
			}
			else
			{
				Debug.Log("CheckObject_DontDestroy :: " + DontDestroyObjectName + " not Finded....");
				return false;
			}
		}
		
		return true;
	}
	
	//--------------------------------------------------------------------------------
	private void LiveObject()
	{
		// Marks the held object to survive scene loads, or logs when none is held.
		if(DonDestroyObject != null)
		{
			Debug.Log("LiveObject :: DontDestroyOnLoad....nameTag:" + DonDestroyObject.tag);
			DontDestroyOnLoad(DonDestroyObject);
		}
		else
		{
			Debug.Log("LiveObject :: " + DonDestroyObject + " is NullPoint Object....");
		}
	}
	
	//--------------------------------------------------------------------------------
	public void CreateDonDestroyObject(GameObject donObj)
  	{
    	// The clone, not donObj, becomes the held object; donObj is deactivated below.
    	DonDestroyObject = Instantiate(donObj);
    	DonDestroyObject.name = DontDestroyObjectName;
    	
    	if(DonDestroyObject.name == string.Empty)
    		DonDestroyObject.name = "NoName_DonDestroyObject";
    	
    	DonDestroyObject.tag = "DontDestroyObject";
    	DonDestroyObject.SetActive(true);
    	donObj.SetActive(false);
    	
    	DontDestroyOnLoad(DonDestroyObject);
    	Debug.Log("CreateDonDestroyObject :: Don't Destroy OnLoad !!! obj=" + DonDestroyObject);
  	}
	
	//--------------------------------------------------------------------------------
	public bool SetMovePoint(string pointName)
	{
		GameObject tempObj = GameObject.Find(pointName);
		// A failed lookup clears MovePoint, so it never keeps a point from an earlier search.
		MovePoint = tempObj != null ? tempObj.transform : null;
		
		if(MovePoint != null)
		{
			Debug.Log("SetMovePoint :: " + pointName + " Finded....");
	        
	        // Returns true only when both the point and the object exist; the object then takes
	        // the point's position, rotation and local scale.
	        if(DonDestroyObject != null)
	        {
		    	DonDestroyObject.transform.position = MovePoint.position;
		    	DonDestroyObject.transform.rotation = MovePoint.rotation;
		    	DonDestroyObject.transform.localScale = MovePoint.localScale;
		    	DonDestroyObject.SetActive(true);
		    	
				return true;
			}
			else
				Debug.Log("SetMovePoint :: " + DontDestroyObjectName + " is NullPoint Object....");
		}
		else
		{
			Debug.Log("SetMovePoint :: " + pointName + " not Finded....");
		}
		
		return false;
	}
}
