/*
 * A draggable paper piece that remembers its slot, base position and base scale, and moves itself
 * with iTween. It grows in on Create and returns home when a drop fails. On Decoration it scales
 * to decoScale and sinks to a given depth, followed by an optional final turn. Its collider is
 * switched off for each move and comes back on only after the return home.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class Stage3Paper_242C1 : MonoBehaviour
{
	public int mySlotNumber;

	public float moveSpeed;

	public float scaleSpeed;

	public Vector3 decoScale;

	/// <summary>
	/// -1 means no final turn; 0 and 1 select the left or right turn in CompleteDecoration.
	/// </summary>
	public int lookTargetNumber;

	private Vector3 basePosition;

	private Vector3 baseScale;

	public Stage3Paper_242C1()
	{
		moveSpeed = 0.3f;
		scaleSpeed = 0.3f;
		lookTargetNumber = -1;
	}

	public virtual void Start()
	{
		// Start records the current scale, replacing any value SetBaseScale stored before Start
		// ran.
		baseScale = gameObject.transform.localScale;
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		string a = other.gameObject.name.ToString();
		if (a == "paper_triangle01" || a == "paper_triangle08")
		{
			// Touching either of these two triangle pieces stops every tween on this object where
			// it stands.
			iTween.Stop(gameObject);
		}
	}

	public virtual void Create()
	{
        gameObject.transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject, iTween.Hash("x", baseScale.x, "y", baseScale.y, "z", baseScale.z, "time", scaleSpeed, "delay", 0, "easetype", "linear"));
	}

	public virtual void SetBasePosition(Vector3 v)
	{
		basePosition = v;
	}

	public virtual void SetBaseScale(Vector3 v)
	{
		baseScale = v;
	}

	public virtual void SetmySlotNumber(int i)
	{
		mySlotNumber = i;
	}

	public virtual int GetmySlotNumber()
	{
		return mySlotNumber;
	}

	public virtual void SetLookTargetNumber(int i)
	{
		lookTargetNumber = i;
	}

	public virtual void GotoBasePosition()
	{
		SetCollider(false);
		// When the move ends, iTween calls CompleteGotoBasePosition on this object, which turns
		// the collider back on.
		iTween.MoveTo(gameObject, iTween.Hash("position", basePosition, "time", moveSpeed, "easeType", iTween.EaseType.linear, "oncomplete", "CompleteGotoBasePosition", "oncompletetarget", gameObject));
	}

	public virtual void CompleteGotoBasePosition()
	{
		SetCollider(true);
	}

	public virtual void Decoration(float f)
	{
		SetCollider(false);
		iTween.ScaleTo(gameObject, iTween.Hash("x", decoScale.x, "y", decoScale.y, "z", decoScale.z, "time", scaleSpeed, "delay", 0, "easetype", "linear"));
		// With the default 0.3 for both speeds, the z move waits 0.15 s and takes 0.15 s, so it
		// ends together with the 0.3 s scale tween.
		iTween.MoveTo(gameObject, iTween.Hash("z", f, "time", moveSpeed * 0.5f, "delay", moveSpeed * 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "CompleteDecoration", "oncompletetarget", gameObject));
	}

	public virtual void SetCollider(bool b)
	{
		// A sphere collider takes precedence; the box collider is changed only when no sphere
		// collider exists.
		if (!!(SphereCollider)gameObject.GetComponent(typeof(SphereCollider)))
		{
			((SphereCollider)gameObject.GetComponent(typeof(SphereCollider))).enabled = b;
		}
		else if (!!(BoxCollider)gameObject.GetComponent(typeof(BoxCollider)))
		{
			((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = b;
		}
	}

	public virtual void CompleteDecoration()
	{
		int num = lookTargetNumber;
		if (num == 0)
		{
			iTween.RotateTo(gameObject, iTween.Hash("x", 35, "y", -25f, "easeType", iTween.EaseType.linear, "delay", 0f, "time", moveSpeed * 0.5f));
		}
		else if (num == 1)
		{
			iTween.RotateTo(gameObject, iTween.Hash("x", 35, "y", 25f, "easeType", iTween.EaseType.linear, "delay", 0f, "time", moveSpeed * 0.5f));
		}
	}

	public virtual void Main()
	{
	}
}
