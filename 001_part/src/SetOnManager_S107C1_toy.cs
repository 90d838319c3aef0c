/*
 * Lights one gauge segment per ActionStart call and turns off the one before it. Once count
 * reaches 9 it stops advancing and sends Ending to mgr, so guage needs ten entries.
 */
using UnityEngine;

public class SetOnManager_S107C1_toy : MonoBehaviour 
{
	public GameObject[] guage;
	public int count;
	public GameObject mgr;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void ActionStart()
	{
		guage [count].SetActive (true);

		if (count != 0) {
			guage [count - 1].SetActive (false);
		}
		
		//一つ前の点灯を消していく
		if (count < 9)
		{
			count++;
		}else if(count == 9)
		{
			// count stays at 9 here, so every further call sends Ending again.
			mgr.SendMessage("Ending", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main() {}
}
