/*
 * Runs the apple-picking tap game. A tap that hits one of `apples` flags it picked, both in
 * `appleBool` and on the apple via `SetBool`, which keeps it out of shaking. It also shows its
 * effect, fires `successAction`, places the next number marker at that apple's slot, disables its
 * collider and counts it. The end cutscene starts at 10 picks. `timeCHK` sends `ActionStart` to
 * `timeCheck` after 2 idle seconds.
 */
using UnityEngine;

[System.Serializable]
public class e201w3g3_InputManager : MonoBehaviour {
	
	public Camera targetCamera;
	RaycastHit hit;
	Ray ray;
	GameObject hitGameObject;
	public int count;
	public bool[] appleBool;
	public GameObject[] apples;
	public GameObject[] numbers;
	public GameObject[] positions;
	
	public GameObject timeCheck;
	
	public GameObject successAction;
	public GameObject[] appleEff;
	
	public GameObject endCutscene;
	
	public float nowTime;
	
	public Vector3 originPos;
	public GameObject guideHand;
	
	// Use this for initialization
	public virtual void Start () {
	
		// Starts the first idle interval at scene start.
		nowTime = Time.time;
		guideHand.SetActive(true);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		Input_Manager();
		timeCHK();
	}
	
	public virtual void Input_Manager()
	{
		if(Input.GetMouseButtonDown(0))
		{
			// Any press restarts the idle timer, even one that hits nothing.
			nowTime = Time.time;
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit, 100.0f))
			{
				if(Time.timeScale == 0)
					return;
				
				hitGameObject = hit.transform.gameObject;
				
				for ( int i = 0; i < apples.Length; i++ )
				{
					if( hitGameObject == apples[ i ] )
					{
						// Keeps only the position of the most recently tapped apple.
						originPos = apples[i].transform.position;
						appleBool[ i ] = true;
						apples[ i ].SendMessage("SetBool", SendMessageOptions.DontRequireReceiver );
						appleEff[i].SetActive(true);
						successAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						
						// Number markers are used in tap order, while positions follow the apple
						// index, so `numbers` needs an entry for each pick.
						numbers[ count ].transform.position = positions[ i ].transform.position;
						
						// With the collider off, an apple cannot be hit and counted twice.
						apples[i].collider.enabled = false;
						numbers[ count ].SetActive(true);
						count++;
						
						
					}
					Debug.Log("count : " + count);
					// Checked on each pass of the apple loop; only the exact value 10 activates
					// the cutscene.
					if(count == 10)
						 endCutscene.SetActive(true);
				}
			}
		}
	}
	
	public virtual void timeCHK()
	{
		// After 2 s without a tap, timeCheck gets ActionStart and the timer restarts, while apples
		// remain on the tree (the Shaker needs one left to shake).
		if (nowTime + 2 <= Time.time && count < apples.Length)
		{
	    	nowTime = Time.time;
			
			timeCheck.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
	}
}
