/*
 * Blinks a set of objects by flipping each one's active state every cycleTime seconds once
 * ActionStart_Flickering is called; ActionEnd_Flickering stops it and leaves all of them active.
 */
using UnityEngine;

public class FlickeringObject : MonoBehaviour
{
	public GameObject[] Item = null;
	public float cycleTime = 0.2f;
	public int ActionCount = -1;					//-1 이면 무제한 반복...
	
	private bool isActive = false;
	private float waitTime = 0.0f;
	
	// Use this for initialization
	void Start()
	{
		isActive = false;
		
		// With no Items set, the object itself is flickered.
		if(Item.Length == 0)
		{
			Item = new GameObject[1];
			Item[0] = gameObject;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if(isActive)
		{
			waitTime += Time.deltaTime;
			if(waitTime >= cycleTime)
			{
				waitTime = 0;
				
				for(int i = 0; i < Item.Length; i++)
				{
					if(Item[i].activeSelf)
					{
						Item[i].SetActive(false);
					}
					else
					{
						Item[i].SetActive(true);
					}
				}
				
				// A positive ActionCount ends after that many flips, so 3 gives three flips and
				// then ActionEnd_Flickering; -1 or 0 never ends.
				if(ActionCount > 0)
				{
					if(--ActionCount == 0)
					{
						ActionEnd_Flickering();
					}
				}
			}
		}
	}
	
	public void ActionStart_Flickering()
	{
		isActive = true;
	}
	
	public void ActionEnd_Flickering()
	{
		isActive = false;
		waitTime = 0.0f;
		
		for(int i = 0; i < Item.Length; i++)
		{
			Item[i].SetActive(true);
		}
	}
}
