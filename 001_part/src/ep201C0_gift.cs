/// <summary>
/// Saves the starting world position in Start, so that gotoBackPosition can tween the object back
/// there in half a second.
/// </summary>
[System.Serializable]
public class ep201C0_gift : UnityEngine.MonoBehaviour
{
	private UnityEngine.Vector3 myPosition;
	public virtual void Start()
	{
		myPosition = (this.gameObject.transform.position);
	}
	
	public virtual void Update()
	{}
	
	public virtual void gotoBackPosition()
	{
		iTween.MoveTo(this.gameObject, myPosition, 0.5f);
	}
	
	public virtual void Main()
	{}
}
