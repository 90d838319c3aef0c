/*
 * Keeps a scene-surviving object placed across scene loads. Each frame, Update compares the stored
 * scene name with the loaded one. On a change, which includes the first frame when the stored name
 * differs, it looks the object up by DontDestroyObjectName unless one is already held, then moves
 * it onto the object named MovePointName. Recording the new scene name afterwards makes this run
 * once per load. CreateDonDestroyObject clones a template, marks the clone to survive loads and
 * hides the template.
 */
using UnityEngine;

public class Check_DontDestroyObject : MonoBehaviour
{
	public GameObject DonDestroyObject = null;			//scene 전환시 Don't Destroy OnLoad 할 object....
	public Transform MovePoint = null;					//이동할 위치...
	
	public string DontDestroyObjectName = string.Empty;
	public string MovePointName = string.Empty;
	public string LoadLevelName_Now = string.Empty;
	
	//--------------------------------------------------------------------------------
	void Awake()
	{
	}
	
	//--------------------------------------------------------------------------------
	void Start()
	{
	}
	
	
	//--------------------------------------------------------------------------------
	void Update()
	{
		if(LoadLevelName_Now != Application.loadedLevelName)
		{
			if(FindDonDestroyObject())
			{
				if(SetMovePoint(MovePointName))
					Debug.Log("CheckObject_DontDestroy :: Update = " + DontDestroyObjectName + " Finded!!!");
				else
					Debug.Log("CheckObject_DontDestroy :: Update = " + DontDestroyObjectName + " not Finded....");
			}
				
			// The name is recorded even when lookup fails, so a missing object is not searched for
			// again until the next scene change.
			LoadLevelName_Now = Application.loadedLevelName;
		}
	}
	
	//--------------------------------------------------------------------------------
	private bool FindDonDestroyObject()
	{
		// A held reference is reused; otherwise GameObject.Find looks the object up by name and
		// finds only active objects.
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
    	DonDestroyObject = Instantiate(donObj);
    	DonDestroyObject.name = DontDestroyObjectName;
    	
    	// An empty DontDestroyObjectName would leave the clone with an empty name, so a fallback
    	// name is used.
    	if(DonDestroyObject.name == string.Empty)
    		DonDestroyObject.name = "NoName_DonDestroyObject";
    	
    	DonDestroyObject.tag = "DontDestroyObject";
    	DonDestroyObject.SetActive(true);
    	// The template is hidden so only the surviving clone is seen.
    	donObj.SetActive(false);
    	
    	DontDestroyOnLoad(DonDestroyObject);
    	Debug.Log("CreateDonDestroyObject :: Don't Destroy OnLoad !!! obj=" + DonDestroyObject);
  	}
	
	//--------------------------------------------------------------------------------
	public bool SetMovePoint(string pointName)
	{
		GameObject tempObj = null;
		tempObj = GameObject.Find(pointName);
		
		if(tempObj != null)
		{
			// MovePoint is stored even when there is no held object to move.
			MovePoint = tempObj.transform;
			Debug.Log("SetMovePoint :: " + pointName + " Finded....");
	        
	        if(DonDestroyObject != null)
	        {
		    	DonDestroyObject.transform.position = MovePoint.position;
		    	DonDestroyObject.transform.rotation = MovePoint.rotation;
		    	// localScale is copied from the point's local scale, and the object is activated
		    	// in case it was hidden.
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
