[System.Serializable]
public class s201C1GameManager : UnityEngine.MonoBehaviour
{
	private int successGiftCounter;
	private int _TOTALSUCCESSCOUNTER = 4;
	private float waitTimeValue;
	private float _WATETIMEVALUE = 10;
	public UnityEngine.GameObject endDialog;
	public UnityEngine.GameObject[] waitDialog;
	public bool waitCheck;
	public virtual void Start()
	{
		successGiftCounter = 0;
		waitTimeValue = UnityEngine.Time.time;
	}
	
	public virtual void Update()
	{
		// waitCheck is off until ReSetWaitTimer first runs, so no hint appears before that.
		if (waitCheck) CheckOverWateTime();
		CheckUserInputTouch();
		CheckEndingScene();
	}
	
	public virtual void CheckOverWateTime()
	{
		// 현재시간을 계속 체크하면서, 지정한 10초가 지나면 발동한다. 
		// 지정한 특정 시간이 지난다.
		if (waitTimeValue + _WATETIMEVALUE <= UnityEngine.Time.time)
		{
			// 타이머를 다시 리셋해준다. 
			ReSetWaitTimer();
			// 현재 보유한 선물에 맞춰서 내용을 바꿔준다. 
			waitDialog[successGiftCounter].SetActive(true);
		}
	}
	
	public virtual void AddSuccessGiftCounter()
	{
		print("AddSuccessGiftCounter");
		successGiftCounter++;
	}
	
	public virtual void CheckEndingScene()
	{
		// 모든 경우를 다 수행했다면, 마지막 여운씬으로 넘어가서 끝낸다.
		if (successGiftCounter >= _TOTALSUCCESSCOUNTER)
		{
			endDialog.SetActive(true);
			// Disabling this object stops Update, so the end dialog is shown only once.
			this.gameObject.SetActive(false);
		}
	}
	
	public virtual void CheckUserInputTouch()
	{
		UnityEngine.GameObject tempObject = null;
		// An active snow effect counts as user activity and keeps the idle timer from expiring.
		tempObject = UnityEngine.GameObject.Find("eff_snow(Clone)");
		if (tempObject) waitTimeValue = UnityEngine.Time.time;
	}
	
	public virtual void ReSetWaitTimer()
	{
		waitCheck = true;
		waitTimeValue = UnityEngine.Time.time;
	}
	
	public virtual void Main()
	{}
}
