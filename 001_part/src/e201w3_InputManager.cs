/*
 * Drives a three-fish tap game. A tap whose raycast hits an object named `npc_fish_01`, `02` or
 * `03` tweens that fish toward its `ticoPosition` and turns it. It also tells the matching
 * `fishParent` entry to `Play_RotateFish`, disables the fish's collider, shows an effect and
 * counts the tap. Each frame, `Update` checks whether each fish has come within 0.1 units of its
 * inner rotation point. When it has, it switches that rotator to normal speed and tweens the fish
 * onto its outer rotation point, once per fish. The end scene appears when all three fish were
 * tapped and all three have synced.
 */
using UnityEngine;

[System.Serializable]
public class e201w3_InputManager : MonoBehaviour {
	public Camera targetCamera;
	RaycastHit hit;
	Ray ray;
	GameObject hitGameObject;
	float currTime;
	
	/// <summary>
	/// Holds the last result of `Calcu_Distance`.
	/// </summary>
	float distance;
	public GameObject fish1;
	public GameObject fish2;
	public GameObject fish3;
	
	public GameObject[] fishParent;
	public GameObject[] fish_Rotate;
	public GameObject[] fish_Rotate_Inner;
	
	public GameObject ticoPosition1;
	public GameObject ticoPosition2;
	public GameObject ticoPosition3;
	
	/// <summary>
	/// One flag per fish. Each is latched true the first time its fish reaches the inner point, so
	/// that fish's sync runs only once.
	/// </summary>
	bool onCompleteSyncPosition_0 = false;
	bool onCompleteSyncPosition_1 = false;
	bool onCompleteSyncPosition_2 = false;
	
	public GameObject bgm;
	
	/// <summary>
	/// Counts successful fish taps. With each fish's collider disabled after its tap, it reaches 3
	/// after one tap per fish.
	/// </summary>
	public int cnt = 0;
	
	public GameObject EndScene;
	
	public GameObject successAction;
	
	public GameObject eff1;
	public GameObject eff2;
	public GameObject eff3;
	
	

	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		Touch_Listener();
		if(!onCompleteSyncPosition_0)
		{
			// Index 0 of `fishParent`, `fish_Rotate` and `fish_Rotate_Inner` belongs to `fish1`,
			// index 1 to `fish2` and index 2 to `fish3`.
			if(Calcu_Distance(fish_Rotate_Inner[ 0 ].gameObject.transform.position, fish1.gameObject.transform.position) < 0.1f)
			{
				onCompleteSyncPosition_0 = true;
				fishParent[ 0 ].gameObject.GetComponent<e201w3_FishRotator_Object>().Set_Normal_Speed();
				
				// The destination is sampled from the rotator's current position at this frame,
				// and the tween moves there linearly over 0.5 s.
				iTween.MoveTo(fish1.gameObject, iTween.Hash("position" , fish_Rotate[ 0 ].gameObject.transform.position , "time" , 0.5f, "easeType" , iTween.EaseType.linear));
			}
		}
		
		if(!onCompleteSyncPosition_1)
		{
			if(Calcu_Distance(fish_Rotate_Inner[ 1 ].gameObject.transform.position, fish2.gameObject.transform.position) < 0.1f)
			{
				onCompleteSyncPosition_1 = true;
				fishParent[ 1 ].gameObject.GetComponent<e201w3_FishRotator_Object>().Set_Normal_Speed();
				
				iTween.MoveTo(fish2.gameObject, iTween.Hash("position" , fish_Rotate[ 1 ].gameObject.transform.position , "time" , 0.5f, "easeType" , iTween.EaseType.linear));
			}
		}	
		if(!onCompleteSyncPosition_2)
		{
			if(Calcu_Distance(fish_Rotate_Inner[ 2 ].gameObject.transform.position, fish3.gameObject.transform.position) < 0.1f)
			{
				onCompleteSyncPosition_2 = true;
				fishParent[ 2 ].gameObject.GetComponent<e201w3_FishRotator_Object>().Set_Normal_Speed();
				
				iTween.MoveTo(fish3.gameObject, iTween.Hash("position" , fish_Rotate[ 2 ].gameObject.transform.position , "time" , 0.5f, "easeType" , iTween.EaseType.linear));
			}
		}		
	}
	
	public virtual void Touch_Listener()
	{
		if(Input.GetMouseButtonDown(0))
		{
			
			Debug.Log("mouseDown");
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			
			// Only hits within 100 units count.
			if(Physics.Raycast(ray, out hit, 100.0f))
			{
				// Returning while paused also skips the end-scene check below for this frame.
				if(Time.timeScale == 0)
					return;
				
				hitGameObject = hit.transform.gameObject;
				
				// Matches on the object's name, not on the `fish1`/`fish2`/`fish3` references.
				switch (hitGameObject.name )
				{
					case "npc_fish_01" :	
						Movefish1();
						// Disabling the collider stops later raycasts from hitting this fish
						// again.
						fish1.collider.enabled = false;
						cnt++;
						eff1.SetActive(true);
						successAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						break;
					
					case "npc_fish_02" :	
						Movefish2();
						fish2.collider.enabled = false;
						cnt++;
						eff2.SetActive(true);
						successAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						break;
					
					case "npc_fish_03" :
						Movefish3();
						fish3.collider.enabled = false;
						cnt++;
						eff3.SetActive(true);
						successAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						break;
					
				}
			}
		}
				
		// Sits outside the mouse-down branch, so it is evaluated every frame, not only on taps.
		if(cnt == 3 && onCompleteSyncPosition_0 && onCompleteSyncPosition_1 && onCompleteSyncPosition_2)
			EndScene.SetActive(true);
	}
	
	public virtual float Calcu_Distance( Vector3 v1, Vector3 v2 )
	{
		distance = Vector3.Distance( v1 , v2 );
		
		return distance;
		
	}

	public virtual void Movefish1()
	{
		iTween.MoveTo(fish1.gameObject, iTween.Hash("position" , ticoPosition1.gameObject.transform.position , "time" , 0.5f, "easeType" , iTween.EaseType.linear));
		// Turns the fish to a yaw of 25° over 0.5 s while it moves; `fish2` and `fish3` use 160°
		// and 270°.
		iTween.RotateTo(fish1, new Vector3(0, 25, 0), 0.5f);
		fishParent[0].SendMessage("Play_RotateFish");
	}

	public virtual void Movefish2()
	{
		
		
		iTween.MoveTo(fish2.gameObject, iTween.Hash("position" , ticoPosition2.gameObject.transform.position, "time" , 0.5f, "easeType" , iTween.EaseType.linear));
		iTween.RotateTo(fish2, new Vector3(0, 160, 0), 0.5f);	
		fishParent[1].SendMessage("Play_RotateFish");
	}

	public virtual void Movefish3()
	{
		
		
		iTween.MoveTo(fish3.gameObject, iTween.Hash("position" , ticoPosition3.gameObject.transform.position, "time" , 0.5f, "easeType" , iTween.EaseType.linear));
		iTween.RotateTo(fish3, new Vector3(0, 270, 0), 0.5f);
		fishParent[2].SendMessage("Play_RotateFish");
		
	}
	
}
