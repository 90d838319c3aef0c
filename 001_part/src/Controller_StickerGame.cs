/*
 * Runs a two-tap sticker game: a tap on a sticker button, raycast through ui_cam, selects it, and
 * a later tap on a CollisionBox, raycast through cam, places a copy of it. TimeCheck loops each
 * frame to play the optional intro, run the ending, trigger the idle prompt and poll for releases,
 * which it hands to CheckProcess. CheckProcess, SelectIcon and ResetIcon share the selected index,
 * the per-sticker counts and bExit, and they slide the UI background down on selection and up
 * after placement.
 */
using UnityEngine;
using System.Collections;

public class Controller_StickerGame : MonoBehaviour
{
	public GameObject[] obj_StickerButton;
	public GameObject[] obj_StickerItem;
	public GameObject[] obj_StickerPlane;
	/// <summary>
	/// Per-sticker placement limits; the button, item and plane arrays are indexed in parallel with
	/// it, and count_SpawnItem is sized from it.
	/// </summary>
	public int[] totalcount_SpawnItem = null;
	public int[] count_SpawnItem = null;

	public GameObject obj_Exit;

	public GameObject obj_UI_Background;

	public Transform effect_Spawn = null;


	public Transform move_down_Position = null;
	public Transform move_up_Position = null;

	public AudioSource sound_EffectPosition;
	public AudioSource sound_Select;
	public AudioSource sound_Position;
	public AudioSource sound_Complete;

	public GameObject startActionItem = null;
	public float delayTime_StartAction = 0.0f;
	public float delayTime_StartMiniGame = 0.0f;

	bool bStart = false;

	public GameObject endActionItem = null;
	public float delayTime_StartEndAction = 2.0f;
	public float delayTime_DisableMiniGame =0.0f;

	public GameObject selectOverActionItem = null;
	public GameObject selectActionItem = null;

	public GameObject waitingActionItem = null;

	public float waitingStartTime = 0.0f;
	public float waitingTime = 5.0f;

	public int exit_enable_Count=6;

	CbActionItem_MoveObject ui_plane_script = null;

	bool bSelectItem = false;
	public Camera cam = null;
	public Camera ui_cam = null;
	Ray ray;
	RaycastHit hit;

	int index_SelectItem = 0;

	int index_SpecialItem = 4;

	bool bExit = false;

	void Start()
	{
		count_SpawnItem = new int[totalcount_SpawnItem.Length];


		obj_UI_Background.SetActive(false);
		obj_Exit.SetActive(false);

		if (startActionItem != null)
			bStart = true;

		ui_plane_script = (CbActionItem_MoveObject) obj_UI_Background.GetComponent("CbActionItem_MoveObject");

		StartCoroutine("TimeCheck");

	}

	IEnumerator TimeCheck()
	{
		while (true)
		{
			if(bStart)
			{
				// With delays of 1 and 2 seconds, the intro broadcast fires after 1 second and
				// input polling begins 2 seconds later, and the idle timer restarts from that
				// point.
				yield return new WaitForSeconds(delayTime_StartAction);
				startActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(delayTime_StartMiniGame);

				bStart = false;

				waitingStartTime = Time.time;
			}


			if(bExit)
			{
				// Sends the background down, plays the ending after a wait, then deactivates this
				// object, which also stops this coroutine.
				ui_plane_script.posTarget = move_down_Position;
				ui_plane_script.ActionStart();
				
				yield return new WaitForSeconds(delayTime_StartEndAction);
				endActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(delayTime_DisableMiniGame);
				gameObject.SetActive(false);
			}

			// CheckProcess resets waitingStartTime on each release, so with waitingTime 5 the idle
			// prompt fires after more than 5 seconds without input, and no input is polled during
			// the 2-second pause that follows.
			if(Time.time-waitingStartTime>waitingTime)
			{
				waitingStartTime = Time.time;
				waitingActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(2.0f);
			}

			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) 
			{
				if(Input.touchCount>0)
				if(Input.touches[0].phase==TouchPhase.Ended || Input.touches[0].phase==TouchPhase.Canceled)
					CheckProcess();
			}
			else
			{
				if(Input.GetMouseButtonUp(0))	
					CheckProcess();
			}

			yield return null;
		}
	}

	public void CheckProcess()
	{
		// Once exit has begun, releases are ignored and no longer reset the idle timer.
		if(bExit)
			return;

		waitingStartTime = Time.time;

		if(!bSelectItem)
		{
		
			ray = ui_cam.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit, 100.0f))
			{	
				if(Time.timeScale==0)
					return;

				if(hit.transform.gameObject == obj_Exit)
				{
					sound_Select.Play();
					bExit = true;
				}
				else
				{
					for(int i=0; i<obj_StickerButton.Length; i++)
					{
						if(obj_StickerButton[i].collider.enabled)
						if(hit.transform.gameObject == obj_StickerButton[i])
						{
							bSelectItem = true;
							obj_StickerPlane[i].SetActive(true);
							sound_EffectPosition.Play();
							sound_Select.Play();
							index_SelectItem = i;
							SelectIcon();
						}
					}
				}
			}
		}
		else
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit, 100.0f))
			{	
				if(Time.timeScale==0)
					return;
				// A tap on anything but a CollisionBox leaves the selection active, so the player
				// can try again; with a limit of 3, placements stop once the count reaches 3.
				if(hit.transform.gameObject.tag == "CollisionBox" && count_SpawnItem[index_SelectItem]<totalcount_SpawnItem[index_SelectItem])
				{
					count_SpawnItem[index_SelectItem]++;

					// The sticker at index 4 snaps to the centre of the box that was hit, and that
					// box is deactivated below so it takes no further sticker; other stickers land
					// at the exact hit point.
					if(index_SpecialItem == index_SelectItem)
						Instantiate(obj_StickerItem[index_SelectItem], hit.transform.position, obj_StickerItem[index_SelectItem].transform.rotation);
					else 
						Instantiate(obj_StickerItem[index_SelectItem], hit.point, obj_StickerItem[index_SelectItem].transform.rotation);

					Instantiate(effect_Spawn, hit.point, Quaternion.identity);

					obj_StickerPlane[index_SelectItem].SetActive(false);

					sound_EffectPosition.Stop();
					sound_Position.Play();
					bSelectItem = false;

					ResetIcon();
	
					if(index_SpecialItem == index_SelectItem)
						hit.transform.gameObject.SetActive(false);

					// Until the exit button is shown, each placement compares the total placed
					// with exit_enable_Count; with the default of 6, the sixth placement reveals
					// exit and plays the select-over action, while earlier placements play the
					// normal select action.
					if(!obj_Exit.activeSelf)
						if(GetAttachItemCount() >= exit_enable_Count) 
						{
							obj_Exit.SetActive(true);
							selectOverActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						}						
						else 
					{
							selectActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
					else 
						selectActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
							
				}
			}
			
		}
	}

	public void SelectIcon()
	{
		// The chosen button grows to 1.5 scale, and every other button drops to half alpha and 0.8
		// scale.
		for(int i=0; i<obj_StickerButton.Length; i++)
		{
			if(index_SelectItem==i)
			{
				Vector3 scale = obj_StickerButton[i].transform.localScale;
				scale.x = 1.5f;
				scale.y = 1.5f;
				scale.z = 1.5f;
				obj_StickerButton[i].transform.localScale = scale;
			}
			else 
			{
				Color color = obj_StickerButton[i].transform.renderer.material.color;
				color.a = 0.5f;
				obj_StickerButton[i].transform.renderer.material.color = color;
				Vector3 scale = obj_StickerButton[i].transform.localScale;
				scale.x = 0.8f;
				scale.y = 0.8f;
				scale.z = 0.8f;
				obj_StickerButton[i].transform.localScale = scale;
			}
		}

		ui_plane_script.posTarget = move_down_Position;
		ui_plane_script.ActionStart();
	}

	public void ResetIcon()
	{
		int current_Count = 0;

		for(int i=0; i<obj_StickerButton.Length; i++)
		{
			if(count_SpawnItem[i]<totalcount_SpawnItem[i])
			{
				Color color = obj_StickerButton[i].transform.renderer.material.color;
				color.a = 1;
				obj_StickerButton[i].transform.renderer.material.color = color;
				Vector3 scale = obj_StickerButton[i].transform.localScale;
				scale.x = 1.0f;
				scale.y = 1.0f;
				scale.z = 1.0f;
				obj_StickerButton[i].transform.localScale = scale;
			}
			else 
			{
				current_Count +=1;
				obj_StickerButton[i].SetActive(false);
			}
		}	

		// When every sticker has used up its limit, bExit makes TimeCheck run the ending on its
		// next pass, which sends the background back down after it moves up here.
		if(current_Count == obj_StickerButton.Length)
		{
			sound_Complete.Play();
			bExit = true;
		}

		ui_plane_script.posTarget = move_up_Position;
		ui_plane_script.ActionStart();
	}


	/// <summary>
	/// Sums placements over all stickers, so counts of 2, 1, 0 and 3 give 6.
	/// </summary>
	public int GetAttachItemCount()
	{
		int result_count =0;

		for(int i=0; i<count_SpawnItem.Length; i++)
			result_count += count_SpawnItem[i];
		return result_count;
	}
}
