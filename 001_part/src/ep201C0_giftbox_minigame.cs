/// <summary>
/// Runs a drag-and-drop minigame in which dropping a gift in a central zone opens the next cut
/// scene. While touch is enabled, Update starts DragDropProcess every frame. Each run picks the
/// object under the pointer and grows the current gift box while the dragged object sits in the
/// zone. On release it either shows the cut scene and hides the object, or sends gotoBackPosition
/// to return it. Touch starts disabled until EnableTouch or SetTouch(true) is called.
/// </summary>
[System.Serializable]
public class ep201C0_Giftbox_minigame : UnityEngine.MonoBehaviour
{
	/*The camera that points against other objects.*/
	public UnityEngine.Camera targetCamera;

	/*Drag successful or not.*/
	private bool isSelectedObject;

	public UnityEngine.Ray ray;

	public UnityEngine.RaycastHit hit;
	/// <summary>
	/// This stays non-null from a pick until the end of a release, and new presses cannot pick
	/// while it is set, including during the 0.3 s wait after a successful drop.
	/// </summary>
	private UnityEngine.GameObject nowSelectObject;
	private bool TouchEnable;
	/// <summary>
	/// This cached copy of the gift box scale starts as zero, so the first growth check passes.
	/// </summary>
	private UnityEngine.Vector3 scaleVector;
	public UnityEngine.GameObject[] cutScenes;
	public UnityEngine.GameObject[] giftBox;
	public int cutSceneIter;
	public UnityEngine.GameObject effect01;
	public UnityEngine.AudioClip dragStartSE;
	public UnityEngine.AudioClip dragEndSE;
	public virtual void Start()
	{
		SetTouch(false);
		cutSceneIter = 0;
	}
	
	public virtual void Update()
	{
		// A new coroutine starts each frame, and everything before its first yield runs at once,
		// so most of each run finishes in the frame it starts.
		if (GetTouch()) StartCoroutine_Auto(DragDropProcess());
	}
	
	public virtual System.Collections.IEnumerator DragDropProcess()
	{
		if (UnityEngine.Input.GetMouseButtonDown(0) || UnityEngine.Input.anyKey)
		{
			ray = targetCamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
			// Picking has a 50-unit range, and nothing is picked while the game is paused
			// (timeScale 0).
			if (UnityEngine.Physics.Raycast(ray, out hit, 50f) && nowSelectObject == null)
			{
				if (UnityEngine.Time.timeScale == 0) yield break;
				nowSelectObject = hit.transform.gameObject;
				isSelectedObject = true;
				audio.PlayOneShot(dragStartSE);
			}
		}
		
		if (isSelectedObject)
		{
			// The drop zone is x from -0.25 to 0.25 and y from 0.1 to 0.6, tested on the dragged
			// object's own position.
			if (nowSelectObject.gameObject.transform.position.x >= -0.25f && nowSelectObject.gameObject.transform.position.x <= 0.25f && nowSelectObject.gameObject.transform.position.y <= 0.6f && nowSelectObject.gameObject.transform.position.y >= 0.1f)
			{
				// The box grows by 3% per step until the cached x reaches 1.3. Starting from 1,
				// 1.03^8 ≈ 1.27 still grows and 1.03^9 ≈ 1.30 stops, so growth takes nine steps.
				if (scaleVector.x < 1.3f)
				{
					scaleVector = giftBox[cutSceneIter].gameObject.transform.localScale;
					scaleVector.x *= 1.03f;
					scaleVector.y *= 1.03f;
					scaleVector.z *= 1.03f;
					giftBox[cutSceneIter].gameObject.transform.localScale = scaleVector;
				}
			}
			else
			{
				// Leaving the zone resets the cache, so growth restarts from 1 on re-entry.
				scaleVector.x = 1;
				scaleVector.y = 1;
				scaleVector.z = 1;
				iTween.ScaleTo(giftBox[cutSceneIter].gameObject, new UnityEngine.Vector3(1, 1, 1), 0.5f);
			}
		}
		
		if (UnityEngine.Input.GetMouseButtonUp(0) && isSelectedObject)
		{
			isSelectedObject = false;
			iTween.ScaleTo(giftBox[cutSceneIter].gameObject, new UnityEngine.Vector3(1, 1, 1), 0.5f);
			if (nowSelectObject.gameObject.transform.position.x >= -0.25f && nowSelectObject.gameObject.transform.position.x <= 0.25f && nowSelectObject.gameObject.transform.position.y <= 0.6f && nowSelectObject.gameObject.transform.position.y >= 0.1f)
			{
				cutScenes[cutSceneIter].gameObject.SetActive(true);
				// The index advances before the wait, so later runs already target the next cut
				// scene and gift box pair.
				cutSceneIter++;
				UnityEngine.GameObject tmpEffect = UnityEngine.Object.Instantiate(effect01, new UnityEngine.Vector3(0, 0.2f, 3), UnityEngine.Quaternion.identity);
				tmpEffect.SetActive(true);
				UnityEngine.Object.Destroy(tmpEffect, 2);
				yield return new UnityEngine.WaitForSeconds(0.3f);
				nowSelectObject.SetActive(false);
			}
			else
			{
				audio.PlayOneShot(dragEndSE);
				nowSelectObject.SendMessage("gotoBackPosition");
			}
			
			nowSelectObject = null;
		}
		
		if (isSelectedObject)
			if (nowSelectObject.name == "Guiter" || nowSelectObject.name == "HatFlower" || nowSelectObject.name == "Rollerskate" || nowSelectObject.name == "ToyDollBear")
			{
				ray = targetCamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
				// Only these four named objects follow the pointer, taking x and y from the ray
				// origin and keeping their own z.
				nowSelectObject.gameObject.transform.position = new UnityEngine.Vector3(ray.origin.x, nowSelectObject.gameObject.transform.position.y, nowSelectObject.gameObject.transform.position.z);
				nowSelectObject.gameObject.transform.position = new UnityEngine.Vector3(nowSelectObject.gameObject.transform.position.x, ray.origin.y, nowSelectObject.gameObject.transform.position.z);
			}
	}
	
	public virtual bool GetTouch()
	{
		return TouchEnable;
	}
	
	public virtual void SetTouch(bool setB)
	{
		TouchEnable = setB;
	}
	
	public virtual void EnableTouch()
	{
		TouchEnable = true;
	}
	
	public virtual void DisableTouch()
	{
		TouchEnable = false;
	}
	
	public virtual void Main()
	{}
}
