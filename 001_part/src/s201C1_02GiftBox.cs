/// <summary>
/// Keeps a gift box's base position and scale from Start and enlarges the box 1.2× while it is
/// pressed. It tracks whether the box is inside a collider named SuccessZone. It can tween back to
/// its base position over 1.5 s.
/// </summary>
[System.Serializable]
public class s201C1_02GiftBox : UnityEngine.MonoBehaviour
{
	public emMyGiftBoxSize myGiftBoxSize;
	private UnityEngine.Transform target;
	private UnityEngine.Vector3 targetScreenPos;
	private UnityEngine.Vector3 myBasePosition;
	private UnityEngine.Vector3 myBaseScale;
	private bool isOnTrigger;
	public virtual void Start()
	{
		myBasePosition = (this.gameObject.transform.position);
		myBaseScale = (this.gameObject.transform.localScale);
	}
	
	public virtual void Update()
	{}
	
	public virtual bool SuccessOrFaild()
	{
		return false;
	}
	
	public virtual void PlaySuccess()
	{}
	
	public virtual void PlayReturnPosition()
	{
		iTween.MoveTo(this.gameObject, myBasePosition, 1.5f);
	}
	
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		// Entering any other collider clears the flag, and any exit also clears it, whichever
		// collider is left.
		if (other.gameObject.name == "SuccessZone") isOnTrigger = true; else isOnTrigger = false;
	}
	
	public virtual void OnTriggerExit(UnityEngine.Collider other)
	{
		isOnTrigger = false;
	}
	
	public virtual bool GetOnTrigger()
	{
		return isOnTrigger;
	}
	
	public virtual void OnMouseDown()
	{
		// Press and release are both ignored while the game is paused.
		if (UnityEngine.Time.timeScale == 0) return;
		this.gameObject.transform.localScale = myBaseScale * 1.2f;
	}
	
	public virtual void OnMouseUp()
	{
		if (UnityEngine.Time.timeScale == 0) return;
		this.gameObject.transform.localScale = myBaseScale;
	}
	
	public virtual void Main()
	{}
}
