/// <summary>
/// Counts touches on three house colliders and can show a waiting dialog after 10 idle seconds.
/// Each frame, Update runs the timer check when it is enabled and then handles clicks. Each house
/// hit disables its collider, plays touch_feedback and opens that house's dialog. The timer starts
/// off and is armed by EnableWaitCheckTimer.
/// </summary>
[System.Serializable]
public class s201C1_02GameManager : UnityEngine.MonoBehaviour
{
	private int successGiftCounter;
	private int _TOTALSUCCESSCOUNTER = 3;
	private float waitTimeValue;
	private float _WATETIMEVALUE = 10;
	public UnityEngine.GameObject endDialog;
	public UnityEngine.GameObject waitDialog;
	public UnityEngine.GameObject GoBennyHouseDialog;
	public UnityEngine.GameObject GoIsaHouseDialog;
	public UnityEngine.GameObject GoTicoHouseDialog;
	public UnityEngine.Camera targetCamera;
	public bool isCheckWaitTimer;
	public UnityEngine.AudioClip touch_feedback;
	public virtual void Start()
	{
		successGiftCounter = 0;
		ReSetWaitTimer();
		isCheckWaitTimer = false;
	}
	
	public virtual void Update()
	{
		if (isCheckWaitTimer) CheckOverWateTime();
		CheckUserInputTouch();
		CheckEndingScene();
	}
	
	public virtual void CheckOverWateTime()
	{
		// The dialog fires once per 10 s: after a reset at 5.0 it shows at 15.0, the count
		// restarts, and it shows again at 25.0 unless the timer is reset or disabled.
		if (waitTimeValue + _WATETIMEVALUE <= UnityEngine.Time.time)
		{
			UnityEngine.Debug.Log("=======CheckOverWateTime()=========");
			waitTimeValue = UnityEngine.Time.time;
			waitDialog.SetActive(true);
		}
	}
	
	public virtual void AddSuccessGiftCounter()
	{
		successGiftCounter++;
	}
	
	public virtual bool CheckEndingScene()
	{
		// This returns true once three successes are counted, and Update ignores the value.
		return (successGiftCounter < _TOTALSUCCESSCOUNTER ? false : true);
	}
	
	public virtual void CheckUserInputTouch()
	{
		UnityEngine.RaycastHit hit;
		UnityEngine.GameObject hitObject = null;
		UnityEngine.Ray ray = targetCamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
		if (UnityEngine.Input.GetMouseButtonDown(0) && UnityEngine.Physics.Raycast(ray, out hit, 50f))
		{
			if (UnityEngine.Time.timeScale == 0) return;
			hitObject = hit.transform.gameObject;
			string _switch3 = hitObject.name;
			if (_switch3 == "BennyHouseColl")
			{
				successGiftCounter++;
				// Disabling the hit collider stops later raycasts from reaching it, so each house
				// counts only once.
				hitObject.SetActive(false);
				audio.PlayOneShot(touch_feedback);
				GoBennyHouseDialog.SetActive(true);
			}
			else if (_switch3 == "IsaHouseColl")
			{
				successGiftCounter++;
				hitObject.SetActive(false);
				audio.PlayOneShot(touch_feedback);
				GoIsaHouseDialog.SetActive(true);
			}
			else if (_switch3 == "TicoHouseColl")
			{
				successGiftCounter++;
				hitObject.SetActive(false);
				audio.PlayOneShot(touch_feedback);
				GoTicoHouseDialog.SetActive(true);
			}
		}
	}
	
	public virtual void ReSetWaitTimer()
	{
		waitTimeValue = UnityEngine.Time.time;
	}
	
	public virtual void EnableWaitCheckTimer()
	{
		// Restarting the timer here makes the 10 s count from the moment checks are enabled.
		ReSetWaitTimer();
		isCheckWaitTimer = true;
	}
	
	public virtual void DisableWaitCheckTimer()
	{
		isCheckWaitTimer = false;
	}
	
	public virtual void Main()
	{}
}
