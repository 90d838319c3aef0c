/*
 * Plays a timed scene transition. ShowStartWarp restarts the smoke effect and starts a coroutine.
 * After startDelayTime_wallSpace it shows the wall and warp effect and sends HideScene, holds them
 * for showTime_wallSpace, then replays the smoke. After endDelayTime_wallSpace it hides both and
 * sends EndSpaceWarp. With the defaults the sequence lasts 5 seconds.
 */
using UnityEngine;
using System.Collections;

public class ShowSpaceWarp : MonoBehaviour
{
	public GameObject GameContoller;
	public float startDelayTime_wallSpace = 1f;	//Wall을 보이기전 딜레이
	public GameObject wallSpace;
	public float showTime_wallSpace = 3f;	//Wall 보일 시간
	public float endDelayTime_wallSpace = 1f;	//Wall을 숨기고난 딜레이
	public GameObject effWarp;
	public GameObject effSmog;
	
	// Use this for initialization
	void Start ()
	{
		if (wallSpace != null)
		{
			wallSpace.SetActive (false);
		}
		if (effWarp != null)
		{
			effWarp.SetActive (false);
		}
		if (effSmog != null)
		{
			effSmog.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	//============================================
	// 화면 전환 - 전환 시작
	//============================================
	private void ShowStartWarp ()
	{
		if (effSmog != null)
		{
			// Deactivating and then activating restarts the effect even when it is already active,
			// because the object goes through a full disable and enable cycle.
			effSmog.SetActive (false);
			effSmog.SetActive (true);
		}
		StartCoroutine (ActiveWallSpace ()); 

	}
	
	//화면 연출 진행
	private IEnumerator ActiveWallSpace ()
	{
		yield return new WaitForSeconds (startDelayTime_wallSpace);
		
		if (wallSpace != null)
		{
			wallSpace.SetActive (true);
		}
		if (GameContoller != null)
		{
			GameContoller.SendMessage ("HideScene", SendMessageOptions.DontRequireReceiver);
		}
		if (effWarp != null)
		{
			effWarp.SetActive (true);
		}
		yield return new WaitForSeconds (showTime_wallSpace);
		
		
		if (effSmog != null)
		{
			effSmog.SetActive (false);
			effSmog.SetActive (true);
		}
		yield return new WaitForSeconds (endDelayTime_wallSpace);
		
		if (wallSpace != null)
		{
			wallSpace.SetActive (false);
		}
		if (effWarp != null)
		{
			effWarp.SetActive (false);
		}

		if (GameContoller != null)
		{
			GameContoller.SendMessage ("EndSpaceWarp", SendMessageOptions.DontRequireReceiver);
		}

	}
}
