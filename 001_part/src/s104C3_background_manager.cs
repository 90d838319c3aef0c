/*
 * While bBackgroundChange is set, scrolls the background parent backward along local z and moves
 * child segments forward so the scroll can continue. AnimationStart and AnimationStop switch the
 * moving sound on and off together with the flag.
 */
using UnityEngine;

[System.Serializable]
public class s104C3_background_manager : MonoBehaviour {

	public	float	delayTime;
	public	GameObject	backgroundParent;
	public	GameObject[]	backgroundChild;
	public	GameObject	endActionItem;
	public	AudioSource	se_moving;
	int	limitPosition = -45;

	public	bool	bBackgroundChange;

	GameObject	backgroundFirst;
	GameObject	backgroundSecond;

	int	changeCount;
	int	touchDownCount;

	public void Start()
	{
		if ( bBackgroundChange ==true )
			se_moving.Play();
	}

	public void FixedUpdate()
	{
		if ( bBackgroundChange == true )
		{
			backgroundParent.transform.localPosition = new Vector3 ( backgroundParent.transform.localPosition.x, backgroundParent.transform.localPosition.y, backgroundParent.transform.localPosition.z - 0.1f );

			// Starting from -45 and moving 0.1 per FixedUpdate, each crossing moves the next child
			// in rotation 277.2 forward and lowers the threshold by 40, so this happens at -45,
			// -85, -125 and so on.
			if ( backgroundParent.transform.localPosition.z < limitPosition )		// 최소 배경 값
			{
				backgroundChild[changeCount % backgroundChild.Length].transform.localPosition 
					= new Vector3( backgroundChild[changeCount % backgroundChild.Length].transform.localPosition.x, backgroundChild[changeCount % backgroundChild.Length].transform.localPosition.y, backgroundChild[changeCount % backgroundChild.Length].transform.localPosition.z + 277.2f );
				changeCount ++;
				limitPosition -= 40;
			}
		}
	}

	public void AnimationStart()
	{
		se_moving.Play();
		bBackgroundChange = true;
	}

	public void AnimationStop()
	{
		se_moving.Stop();
		bBackgroundChange = false;
	}
}
