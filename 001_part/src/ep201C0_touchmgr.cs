/// <summary>
/// Checks clicks on gift boxes against an expected order: green ribbon first, then blue ribbon. A
/// correct pick shows goodReAction and the matching next box. A wrong box or any other hit object
/// shows badReAction.
/// </summary>
[System.Serializable]
public class ep201C0_TouchMgr : UnityEngine.MonoBehaviour
{
	/*The camera that points against other objects.*/
	public UnityEngine.Camera targetCamera;
	/// <summary>
	/// This holds the expected pick order, filled in Awake, and goodSelectBoxCounter indexes it.
	/// </summary>
	public UnityScript.Lang.Array goodSelectBox = new UnityScript.Lang.Array();
	public int goodSelectBoxCounter;
	public UnityEngine.GameObject goodReAction;
	public UnityEngine.GameObject badReAction;
	public UnityEngine.GameObject doraGiftBoxNext;
	public UnityEngine.GameObject bootsGiftBoxNext;
	public UnityEngine.GameObject doraTouchEffectParticlePrefab;
	public virtual void Awake()
	{
		goodSelectBoxCounter = 0;
		goodSelectBox.Push("box_greenribbon");
		goodSelectBox.Push("box_blueribbon");
	}
	
	public virtual void Update()
	{
		UnityEngine.RaycastHit hit;
		UnityEngine.GameObject hitObject = null;
		UnityEngine.Ray ray = targetCamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
		// Clicks are tested only on the press frame, within 20 units, and are ignored while
		// paused.
		if (UnityEngine.Input.GetMouseButtonDown(0) && UnityEngine.Physics.Raycast(ray, out hit, 20f))
		{
			if (UnityEngine.Time.timeScale == 0) return;
			hitObject = hit.transform.gameObject;
			string _switch2 = hitObject.name;
			if (_switch2 == "box_greenribbon")
			{
				if (object.Equals(goodSelectBox[goodSelectBoxCounter], "box_greenribbon"))
				{
					// Only a green pick advances the counter, and only from 0, so the counter ends
					// at 1 and the index stays within the two entries.
					goodSelectBoxCounter++;
					doraTouchEffectParticlePrefab.SetActive(false);
					goodReAction.SetActive(true);
					doraGiftBoxNext.SetActive(true);
					UnityEngine.Debug.Log("=== good");
				}
				else
				{
					badReAction.SetActive(true);
					UnityEngine.Debug.Log("=== bad");
				}
			}
			else if (_switch2 == "box_blueribbon")
			{
				// With the counter at 1 this is the good case, and because the counter stays at 1,
				// repeat blue clicks stay good.
				if (object.Equals(goodSelectBox[goodSelectBoxCounter], "box_blueribbon"))
				{
					goodReAction.SetActive(true);
					bootsGiftBoxNext.SetActive(true);
					UnityEngine.Debug.Log("=== good");
				}
				else
				{
					badReAction.SetActive(true);
					UnityEngine.Debug.Log("=== bad");
				}
			}
			else
			{
				badReAction.SetActive(true);
				UnityEngine.Debug.Log("other_Box");
			}
		}
	}
	
	public virtual void Main()
	{}
}
