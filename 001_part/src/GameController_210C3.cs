/*
 * Runs a staged dress-up game: each stage shows a question and a set of items, and touch callbacks
 * drive what happens when an item is dragged and dropped. HitObject and ActionObject record the
 * touched item, and ResultProcess judges a dropped item by its name. Lace, dress and perfume items
 * are single choices, while decorations must land inside the area bounded by line01, line02 and
 * centerPoint. stageCount is the shared progress counter: NextStage shows stage[stageCount] and
 * then increments it, so during play the current stage is stage[stageCount - 1]. Timed Invoke
 * calls chain the feedback, camera zoom, next stage and the End screen.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class GameController_210C3 : MonoBehaviour
{
	public Touch_Controller touchController;

	public float distance = 0.3f;
	public GameObject[] stage;
	public GameObject[] feedback;
	
	public GameObject[] dressObject;
	public GameObject[] laceObject;
	
	public GameObject weMakeDaisyDress;
	public GameObject daisyDress;
	public Transform pointDress;
	public GameObject daisyBefore;
	public GameObject effectDress;

	public GameObject[] question;
	public GameObject backPlane;
	
	public Transform[] line01;
	public Transform[] line02;
	public Transform centerPoint;

	public GameObject checkButton;

	public Transform[] wearPerfumePosition;
	public GameObject[] perfumeFeedback;
	public GameObject[] perfumeEffect;
	
	public GameObject completePerfume;
	
	public Transform cameraCenterPosition;
	
	public Transform guideLine;
	public GameObject[] guideHand;
	
	public GameObject soundQuestionStart;
	public GameObject soundPerfume;
	public GameObject soundFail;
	public GameObject[] soundSuccessDeco;
	public GameObject end;
	

	/// <summary>
	/// Counts stages already shown; NextStage post-increments it, so it stays one ahead of the
	/// index of the stage being played.
	/// </summary>
	private int stageCount = 0;
	private GameObject hitObject;

	/// <summary>
	/// Bounds used by BoganPosition to map a drop point to a depth offset and a tilt.
	/// </summary>
	private float _UP_Y_POSITION = 0.6f;
	private float _H_X_POSITION = 0.2f;
	private float _DOWN_Y_POSITION = 0.0f;
	private float _UP_Z_POSITION = 0.68f;
	private float _DOWN_Z_POSITION = 0.28f;
	private float _RIGHT_Z_POSITION = 0.1f;
	private float _CENTER_Z_POSITION = 0.0f;

	/// <summary>
	/// While true, Update moves the orthographic size one frame step toward the target named by
	/// cameraAniString.
	/// </summary>
	private bool cameraMoveAni = false;
	private string cameraAniString;
	private float cameraAniSpeed = 1.1f;
	
	private GameObject perfume;


	public void Start()
	{
		touchController.transform.gameObject.SetActive(false);
		// The touch controller starts disabled, and the first stage appears one second later.
		Invoke("NextStage", 1f);
	}

	public void Update()
	{
		if(cameraMoveAni)
			CameraSizeAnimation(cameraAniString);
		 
		// hitObject is set only between HitObject and ActionObject, so decorations get a live
		// guide-line colour only while they are held.
		if (hitObject)
		{
			string name = hitObject.gameObject.name.ToString();

			switch(name)
			{
				case "jewel":
				case "plume":
				case "sticker":
				case "flower":
					drag();
					break;
				default:
					break;
			}
		}
	}

	public void HitObject(Transform t)
	{
		hitObject = t.transform.gameObject;

		// The name test comes first so the component lookup is skipped for the check button;
		// touching a finished item of the current stage sends it RestoreTrasform.
		if (t.name != "check_Button" && t.gameObject.GetComponent<ItemController_210C3>().Get_isComplete() && t.name == stage[stageCount-1].gameObject.name)
			t.SendMessage("RestoreTrasform");
	}

	public void ActionObject(Transform t)
	{
		hitObject = t.transform.gameObject;
		ResultProcess(hitObject);
		// Clearing hitObject stops the per-frame drag check in Update.
		hitObject = null;

		GuideLineChangeColor("yellow");
	}

	public void NextStage()
	{
		touchController.transform.gameObject.SetActive(false);
		
		if (stageCount < stage.Length)
		{
			soundQuestionStart.SetActive(true);
			stage[stageCount].BroadcastMessage("Goto_BasePosition", SendMessageOptions.DontRequireReceiver);
			
			guideHand[stageCount].SetActive(true);
			
			// The guide hand is activated with the pre-increment index; after this, stageCount - 1
			// refers to the stage just shown.
			question[stageCount++].SetActive(true);
		}
		else
		{
			End();
		}
	}

	/// <summary>
	/// Previews the decoration rule in ResultProcess's default case without moving the item: red
	/// marks a spot that would be accepted there, and yellow marks one that would fail.
	/// </summary>
	public void drag()
	{
		if (line01[0].position.y >= hitObject.gameObject.transform.position.y && line01[1].position.y <= hitObject.gameObject.transform.position.y)
		{
			if (line01[0].position.x <= hitObject.gameObject.transform.position.x && line01[1].position.x >= hitObject.gameObject.transform.position.x)
			{
				GuideLineChangeColor("red");
			}
			else
			{
				bool isIntersectPoint = false;
				Vector2 AP1 = new Vector2(line01[0].position.x, line01[0].position.y);
				Vector2 AP2 = new Vector2(line01[1].position.x, line01[1].position.y);
				Vector2 BP1 = new Vector2(hitObject.gameObject.transform.position.x, hitObject.gameObject.transform.position.y);
				Vector2 BP2 = new Vector2(centerPoint.position.x, centerPoint.position.y);
				
				isIntersectPoint = GetIntersectPoint(AP1, AP2, BP1, BP2);
				
				if (!isIntersectPoint)
				{
					GuideLineChangeColor("yellow");
					return;
				}

				AP1 = new Vector2(line02[0].position.x, line02[0].position.y);
				AP2 = new Vector2(line02[1].position.x, line02[1].position.y);
				
				isIntersectPoint = GetIntersectPoint(AP1, AP2, BP1, BP2);
				
				if (isIntersectPoint)
				{
					GuideLineChangeColor("red");
				}
				else
				{
					GuideLineChangeColor("yellow");
				}
			}
		}
		else
		{
			GuideLineChangeColor("yellow");
		}
	}

	public void GuideLineChangeColor(String s)
	{
		if (guideLine.gameObject.active)
		{
			// Colours change only from the third stage onward, and only while the guide line is
			// active.
			if (stageCount > 2)
			{
				foreach (Transform t in guideLine.transform)
				{
					String str = s.ToString();

					switch(str)
					{
						case "yellow":
							t.SendMessage("SetYellow");
							break;
						case "red":
							t.SendMessage("SetRed");
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Lace, dress and check_Button end the stage through Out and then advance; the perfume case
	/// does not call NextStage. Any other name is treated as a decoration.
	/// </summary>
	public void ResultProcess(GameObject target)
	{
		string name = target.name.ToString();

		switch(name)
		{
			case "lace":
				// Needs stageCount >= 2; soundSuccessDeco is indexed from the second stage.
				soundSuccessDeco[stageCount-2].SetActive(true);
				feedback[UnityEngine.Random.Range(0, feedback.Length)].SetActive(true);

				Out();
				
				laceObject[target.gameObject.GetComponent<ItemController_210C3>().Get_Id()].SetActive(true);

				// The chosen item ids are kept in PlayerPrefs under lace_210C3 and dress_210C3.
				PlayerPrefs.SetInt("lace_210C3", target.gameObject.GetComponent<ItemController_210C3>().Get_Id());
				
				Invoke("NextStage", 1f);
				break;
			case "dress":
				feedback[UnityEngine.Random.Range(0, feedback.Length)].SetActive(true);

				Out();
				
				effectDress.SetActive(true);
				
				daisyBefore.SetActive(false);
				daisyDress.SetActive(true);

				dressObject[target.gameObject.GetComponent<ItemController_210C3>().Get_Id()].SetActive(true);
				
				PlayerPrefs.SetInt("dress_210C3", target.gameObject.GetComponent<ItemController_210C3>().Get_Id());
				
				cameraAniString = "zoomin";
				// CameraMovement zooms in one second later and invokes NextStage after another
				// second, so the dress stage advances about two seconds after the drop.
				Invoke("CameraMovement", 1f);
				break;
			case "perfume":
				feedback[UnityEngine.Random.Range(0, feedback.Length)].SetActive(true);
				
				perfumeFeedback[target.gameObject.GetComponent<ItemController_210C3>().Get_Id()].SetActive(true);

				target.SendMessage("Goto_DressPosition", cameraCenterPosition.position);
				perfume = target.gameObject;
				iTween.ScaleTo(perfume, new Vector3(0.5f, 0.5f, 0.5f), 0.5f);
				Out();

				break;
			case "check_Button":
				Out();
				NextStage();
				break;
			default:
				// A drop inside line01's y range and x range succeeds directly. Inside the y range
				// but outside the x range, the segment from the item to centerPoint must cross
				// neither line01 nor line02.
				if (line01[0].position.y >= target.gameObject.transform.position.y && line01[1].position.y <= target.gameObject.transform.position.y)
				{
					if (line01[0].position.x <= target.gameObject.transform.position.x && line01[1].position.x >= target.gameObject.transform.position.x)
					{
						SuccessItem(target);
					}
					else
					{
						bool isIntersectPoint = false;
						Vector2 AP1 = new Vector2(line01[0].position.x, line01[0].position.y);
						Vector2 AP2 = new Vector2(line01[1].position.x, line01[1].position.y);
						Vector2 BP1 = new Vector2(target.gameObject.transform.position.x, target.gameObject.transform.position.y);
						Vector2 BP2 = new Vector2(centerPoint.position.x, centerPoint.position.y);
						
						isIntersectPoint = GetIntersectPoint(AP1, AP2, BP1, BP2);
						
						if (!isIntersectPoint)
						{
							FailItem(target);
							return;
						}
						
						AP1 = new Vector2(line02[0].position.x, line02[0].position.y);
						AP2 = new Vector2(line02[1].position.x, line02[1].position.y);
						
						isIntersectPoint = GetIntersectPoint(AP1, AP2, BP1, BP2);
						
						if (isIntersectPoint)
							SuccessItem(target);
						else
							FailItem(target);
					}
				}
				else
				{
					FailItem(target);
				}
				break;
		}
		
		// Runs after whichever case was taken; at stageCount 6 the camera zooms back out, and no
		// NextStage is queued by that path.
		if (stageCount == 6)
		{
			cameraAniString = "zoomout";
			Invoke("CameraMovement", 1f);
		}
	}

	public void End()
	{
		// Keeps the assembled dress object alive across scene loads.
		DontDestroyOnLoad(weMakeDaisyDress.gameObject);
		end.SetActive(true);
	}

	public void CameraSizeAnimation(String s)
	{
		String str = s.ToString();
		
		switch(str)
		{
			case "zoomin":
				Camera.mainCamera.orthographicSize = Camera.mainCamera.orthographicSize - cameraAniSpeed*Time.deltaTime;
				
				// At 1.1 units per second, a zoom from 2.1 down to 1 takes about one second, and
				// the clamp stops the size from overshooting.
				if (Camera.mainCamera.orthographicSize <= 1)
				{
					cameraMoveAni = false;
					Camera.mainCamera.orthographicSize = 1;
				}
				break;
			case "zoomout":
				Camera.mainCamera.orthographicSize = Camera.mainCamera.orthographicSize + cameraAniSpeed*Time.deltaTime;
				
				if (Camera.mainCamera.orthographicSize >= 2.1f)
				{
					cameraMoveAni = false;
					Camera.mainCamera.orthographicSize = 2.1f;
				}
				break;
			default:
				break;
		}
	}

	public void Out()
	{
		// Ends the current stage: its items lose colliders and move to their end positions.
		stage[stageCount-1].BroadcastMessage("DisableCollider", SendMessageOptions.DontRequireReceiver);
		stage[stageCount-1].BroadcastMessage("Goto_EndPosition", SendMessageOptions.DontRequireReceiver);

		checkButton.SetActive(false);

		if (pointDress.childCount != 0)
		{
			foreach (Transform t in pointDress.transform)
			{
				// Items already placed on the dress are parented under pointDress by SuccessItem,
				// so this keeps them from being picked up again.
				t.collider.enabled = false;
			}
		}

		// stageCount still holds the finished stage's count here, so the guide line is shown for
		// the stages after counts 2 to 4.
		if (stageCount >= 2 && stageCount <= 4)
			guideLine.gameObject.SetActive(true);
		else
			guideLine.gameObject.SetActive(false);
	}

	public void CameraMovement()
	{
		// The flag starts the orthographic size animation in Update, alongside the iTween moves
		// below.
		cameraMoveAni = true;

		String str = cameraAniString.ToString();
		
		switch(str)
		{
			case "zoomin":
				iTween.MoveTo(Camera.main.gameObject, iTween.Hash(
					"x", 0.5f,
					"y", -0.1f,
					"time", 1.0f,
					"easeType", iTween.EaseType.linear));

				iTween.MoveTo(backPlane.gameObject, iTween.Hash(
					"position", new Vector3(2.0f, -0.1f, 6.5f),
					"time", 1.0f,
					"easeType", iTween.EaseType.linear));
				
				iTween.ScaleTo(backPlane.gameObject, iTween.Hash(
					"scale", new Vector3(2.0f, 2.0f, 2.0f),
					"time", 1.0f,
					"easeType", iTween.EaseType.linear));

				Invoke("NextStage", 1f);
				break;
			case "zoomout":
				iTween.MoveTo(Camera.main.gameObject, iTween.Hash(
					"x", 0.77f,
					"y", 0.18f,
					"time", 1.0f,
					"easeType", iTween.EaseType.linear));
				
				iTween.MoveTo(backPlane.gameObject, iTween.Hash(
					"position", new Vector3(3.32f, 0.17f, 6.5f),
					"time", 1.0f,
					"easeType", iTween.EaseType.linear));
				
				iTween.ScaleTo(backPlane.gameObject, iTween.Hash(
					"scale", new Vector3(4.3f, 4.3f, 4.3f),
					"time", 1.0f,
					"easeType", iTween.EaseType.linear));
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Sprays the perfume at the three wearPerfumePosition points one second apart, with effects
	/// and sound at each, then hides the bottle and shows the end screen. It relies on perfume
	/// having been set by ResultProcess.
	/// </summary>
	public IEnumerator WearPerfume()
	{
		yield return new WaitForSeconds(1);

		completePerfume.SetActive(true);

		perfume.SetActive(true);
		
		iTween.MoveTo(perfume.transform.gameObject, iTween.Hash(
			"position", wearPerfumePosition[0].transform.position,
			"time", 0.3f,
			"easeType", iTween.EaseType.linear));
		
		iTween.RotateTo(perfume.transform.gameObject, iTween.Hash(
			"z", -10,
			"time", 0.3f,
			"easeType", iTween.EaseType.linear));
		
		perfumeEffect[0].SetActive(true);

		soundPerfume.SetActive(true);
		
		yield return new WaitForSeconds(1);
		
		iTween.MoveTo(perfume.transform.gameObject, iTween.Hash(
			"position", wearPerfumePosition[1].transform.position,
			"time", 0.3f,
			"easeType", iTween.EaseType.linear));
		
		iTween.RotateTo(perfume.transform.gameObject, iTween.Hash(
			"z", 10,
			"time", 0.3f,
			"easeType", iTween.EaseType.linear));
		
		perfumeEffect[1].SetActive(true);
		
		soundPerfume.SetActive(true);
		
		yield return new WaitForSeconds(1);
		
		iTween.MoveTo(perfume.transform.gameObject, iTween.Hash(
			"position", wearPerfumePosition[2].transform.position,
			"time", 0.3f,
			"easeType", iTween.EaseType.linear));
		
		iTween.RotateTo(perfume.transform.gameObject, iTween.Hash(
			"z", 0,
			"time", 0.3f,
			"easeType", iTween.EaseType.linear));
		
		perfumeEffect[2].SetActive(true);
		
		soundPerfume.SetActive(true);
		
		yield return new WaitForSeconds(1);
		
		perfume.SetActive(false);

		End();
	}

	public void DisableBackPlane()
	{
		backPlane.SetActive(false);
	}

	/// <summary>
	/// Returns false only when segments AP1–AP2 and BP1–BP2 cross within both spans. It returns
	/// true when they are parallel (under == 0), when they cross outside either span, or when they
	/// meet where t = s = 0 (AP1 == BP1). For example, AP (0,0)-(2,0) and BP (1,1)-(1,-1) give
	/// under = -4, _t = -2 and _s = -2, so t = s = 0.5 and the result is false.
	/// </summary>
	public bool GetIntersectPoint(Vector2 AP1, Vector2 AP2, Vector2 BP1, Vector2 BP2)
	{
		var t = 0.0;
		var s = 0.0;
		var under = (BP2.y-BP1.y)*(AP2.x-AP1.x)-(BP2.x-BP1.x)*(AP2.y-AP1.y);
		
		if (under==0) return true;
		
		var _t = (BP2.x-BP1.x)*(AP1.y-BP1.y) - (BP2.y-BP1.y)*(AP1.x-BP1.x);
		var _s = (AP2.x-AP1.x)*(AP1.y-BP1.y) - (AP2.y-AP1.y)*(AP1.x-BP1.x);
		
		t = _t/under;
		s = _s/under;
		
		if(t<0.0 || t>1.0 || s<0.0 || s>1.0) return true;
		if(_t==0 && _s==0) return true;

		return false;
	}

	public void SuccessItem(GameObject target)
	{
		// Like the lace case, this needs stageCount >= 2.
		soundSuccessDeco[stageCount-2].SetActive(true);
		
		feedback[UnityEngine.Random.Range(0, feedback.Length)].SetActive(true);

		// Parenting under pointDress lets Out later disable this item's collider.
		target.transform.parent = pointDress.transform;
		target.SendMessage("Goto_DressPosition", BoganPosition(target));

		if (!checkButton.active)
			checkButton.SetActive(true);

		bool flag = true;
		// When every child of the current stage reports complete, the check button is skipped and
		// the next stage starts at once.
		foreach (Transform t in stage[stageCount-1].transform)
		{
			if (!t.gameObject.GetComponent<ItemController_210C3>().Get_isComplete())
			{
				flag = false;
				break;
			}
		}

		if (flag)
		{
			checkButton.SetActive(false);

			NextStage();
		}
	}

	public void FailItem(GameObject target)
	{
		soundFail.SetActive(true);
		
		target.gameObject.GetComponent<ItemController_210C3>().Goto_BasePosition();
	}

	/// <summary>
	/// Turns the drop point into a depth offset for Goto_DressPosition and also stores a y rotation
	/// on the item. Mathf.Lerp clamps its fraction to 0..1. For a drop at (0.1, 0.1): b = 0.6 / 0.6
	/// = 1 and c = 0.1 / 0.2 = 0.5. That gives r = 20, negated to -20 because x &gt; 0, and z =
	/// 0.68 + 0.05 = 0.73.
	/// </summary>
	public float BoganPosition(GameObject target)
	{
		float b = (target.gameObject.transform.position.y + 0.5f) / _UP_Y_POSITION;
		float c = Mathf.Abs(target.gameObject.transform.position.x) / _H_X_POSITION;
		
		float r = Mathf.Lerp(0, 40, c);

		if (target.gameObject.transform.position.x > 0)
			r *= -1;
		
		target.gameObject.GetComponent<ItemController_210C3>().Set_yRotateValue(r);
		
		float z1 = Mathf.Lerp(_DOWN_Z_POSITION, _UP_Z_POSITION, b);
		float z2 = Mathf.Lerp(_CENTER_Z_POSITION, _RIGHT_Z_POSITION, c);
		
		float z = z1 + z2;

		return z;
	}
}
