/*
 * Reacts to trigger hits by the other object's name. In warning mode, a snow_lump only switches on
 * a warning sound. Otherwise a snow_lump pauses the map, shows the collision actions, plays a
 * sound and breaks the lump; a star plays a sound, shows an effect and reports its number to
 * game_Manager.
 */
using UnityEngine;

public class epS204C1_Collider_Listener : MonoBehaviour {
	
	
	public bool warningCollider_Listener;
	
	public GameObject effect_Snow_Break;
	public GameObject effect_Star;
	
	public GameObject game_Manager;
	public GameObject coll_Snow_SE;
	public GameObject coll_Star_SE;
	public GameObject coll_Warning_SE;
	
	
	public GameObject map_Object;
	public GameObject dora_Coll_Action;
	public GameObject boots_Coll_Action;
	
	 
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(warningCollider_Listener){
			// Warning mode returns for every object, so snow and star handling never run here.
			if(other.gameObject.name == "snow_lump")
				coll_Warning_SE.SetActive(true);
			return;
		}
		
		string objName;
		objName = other.gameObject.name;
		switch(objName)
		{
			case "snow_lump":
			       	map_Object.SendMessage("Pause_Map");
					dora_Coll_Action.SetActive(true);
					boots_Coll_Action.SetActive(true);
					coll_Snow_SE.SetActive(true);
					break_Snow(other);
					
					break;
			case "star":
					coll_Star_SE.SetActive(true);
					Star_Effect();
					// The star must carry an epS204C1_Object component to supply myNumber.
					game_Manager.gameObject.SendMessage("Get_Star", other.gameObject.GetComponent<epS204C1_Object>().myNumber);
					
					break;
		}
		
	}
	
	
	
	
	void OnTriggerExit(Collider other)
	{
	}
	
	
	public void break_Snow(Collider targetObj)
	{
		targetObj.gameObject.GetComponent<epS204C1_Object>().Endding();
		
		Vector3 tempPos;
		tempPos = new Vector3();
		tempPos = this.gameObject.transform.position;
		// The break effect appears 0.3 ahead on z at a fixed height of 2, and the clone is removed
		// after 3 seconds.
		tempPos.z = tempPos.z + 0.3f;
		tempPos.y = 2;
		
		GameObject darkTemp;
		darkTemp = Instantiate(
			effect_Snow_Break.gameObject,
			tempPos,
			effect_Snow_Break.gameObject.transform.rotation
		);
		
		darkTemp.gameObject.SetActive(true);
		
		Destroy(darkTemp, 3);
	}
	
	
	public void Star_Effect(){
		
		GameObject darkTemp;
		
		darkTemp = Instantiate(
			effect_Star.gameObject,
			effect_Star.gameObject.transform.position,
			effect_Star.gameObject.transform.rotation
		);
		
		darkTemp.SetActive(true);
		
		// The star effect clone appears at the template's own position and is removed after 0.8
		// seconds.
		Destroy(darkTemp, 0.8f);
	}
	
	
	
	
	
	
}
