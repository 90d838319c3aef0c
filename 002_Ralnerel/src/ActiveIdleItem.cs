/*
 * Bobs an object up and down around its start height while idle mode is on, and runs a timed
 * action sequence on an ActorChar. The sequence starts an action, plays each sound with an
 * optional effect clone at set delays, then waits for the actor to go idle and repeats the action
 * until the count is used up. ActiveIdleStart records the origin the bob moves around, and
 * ActiveActionStart arms the sound sequence.
 */
using UnityEngine;

public class ActiveIdleItem : MonoBehaviour {

	public GameObject item;
	public bool isActiveIdle = false;
	public float speed = 1.0F;
	public float moveY = 0.2f;
	
	public GameObject actionItem;
	
	public int actionIdex = 1;
	public int actionCount = 1;
	
	private int count = 0;
	
	public GameObject effItem;

	
	public AudioSource[] sndActions;
	public float[] soundDelayTimes;
	
	
	
	private Vector3 posOrg;
	private Vector3 posMove;
	
	private bool isUp = true;

	private bool isPlaySound = false;

	private float delayTime;
	private int soundCount;
	
	
	// Use this for initialization
	void Start () {
		
		if(item == null)
		{
			item = this.gameObject;
		}
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isActiveIdle)
		{
			if(isUp)
			{
				// At speed 1 the item climbs moveY units per second. With moveY 0.2 it takes 1 s
				// to reach the top from the origin, and 2 s for each full swing after that.
				posMove.y += moveY * Time.deltaTime * speed;
				
				if(posMove.y >=  posOrg.y + moveY)
				{
					isUp = false;
				}
				
			}
			else
			{
				posMove.y -= moveY * Time.deltaTime * speed;
				
				if(posMove.y <=  posOrg.y - moveY)
				{
					isUp = true;	
				}
				
			}
			
			item.transform.position = posMove;

		}
		
		
		if(isPlaySound && actionItem != null)
		{
			
			if(sndActions != null && sndActions.Length > soundCount)
			{
				// delayTime is reset only when an action starts, so each soundDelayTimes entry is
				// an offset from that start rather than from the previous sound. The array is read
				// at every index of sndActions.
				delayTime += Time.deltaTime;
				if(delayTime >= soundDelayTimes[soundCount] )
				{
					
				
					sndActions[soundCount].PlayOneShot(sndActions[soundCount].clip);
					
					
					if(effItem != null)
					{
						GameObject eff = Instantiate(effItem, effItem.transform.position, effItem.transform.rotation);
							
						eff.SetActive(true);
					}
					
					soundCount++;
				}
				
			}
			else
			{
				if(actionItem.GetComponent<ActorChar>().isIdle)
				{
					// This is a pre-decrement: actionCount 3 gives two replays here, three plays
					// in all, while actionCount 1 stops after the first play.
					if(--count > 0)
					{
						actionItem.GetComponent<ActorChar>().Action(actionIdex, false, null);
						
						soundCount = 0;
						delayTime = 0;
						
					}
					else
					{
						isPlaySound = false;
					}
					
				}
			}
			
		}
	}

	
	private void ActiveIdleStart()
	{
		posOrg = item.transform.position;
		
		posMove = posOrg;
		
		isUp = true;
		
		isActiveIdle = true;
		
		if(actionItem == null)
		{
			Debug.Log("ActiveIdleStart :: " + this.name + " is Null...........");
			return;
		}
		
		if(actionIdex > 0)
		{
			
			actionItem.GetComponent<ActorChar>().Action(0, false, null);
		}
		
	}
	
	
	
	private void ActiveIdleEnd()
	{
		item.transform.position = posOrg;
		
		isActiveIdle = false;
		
	}
	
	private void ActiveActionStart()
	{
		if(actionItem == null)
		{
			Debug.Log("ActiveActionStart :: " + this.name + " is Null...........");
			return;
		}
		
		
		actionItem.GetComponent<ActorChar>().Action(actionIdex, false, null);

		actionItem.GetComponent<Animator>().Play("Action", -1, 0f);
		
		count = actionCount;
	
		soundCount = 0;
		delayTime = 0;
		isPlaySound = true;
		

	}
}
