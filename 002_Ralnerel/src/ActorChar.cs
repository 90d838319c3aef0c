using UnityEngine;

/// <summary>
/// Acting character on an object with an Animator. Action plays a one-shot action ("Action" with
/// "ActionType"; its state is named "Action" or tagged "action") and LoopAction a looping one
/// ("LoopAction" with "LoopActionType"); the character is idle when neither plays. LookAt turns it,
/// upright, towards a transform or a point. With persona on, an idle character plays one of
/// personaActions at random every personaTime seconds. Walking scripts switch it off (enabled)
/// while they move the character.
/// </summary>
public class ActorChar : MonoBehaviour
{
	public bool isIdle = true;
	public bool persona = false;
	public int[] personaActions;
	public float personaTime = 5f;
	/// <summary>
	/// Turning speed of a LookAt that is not immediate.
	/// </summary>
	public float turnSpeed = 5f;

	protected Animator animator;
	private bool bTurn = false;
	private Quaternion lookRotation;
	private float idleTime = 0f;

	public virtual void Awake()
	{
		animator = GetComponent<Animator>();
	}

	/// <summary>
	/// Plays action actionType. bImmediate restarts the action state at once instead of waiting
	/// for the animator's transition; a lookTarget is faced first.
	/// </summary>
	public virtual void Action(int actionType, bool bImmediate, Transform lookTarget)
	{
		if(lookTarget != null)
			LookAt(lookTarget, lookTarget.position, true);

		animator.SetBool("LoopAction", false);
		animator.SetBool("Action", true);
		animator.SetFloat("ActionType", actionType);
		if(bImmediate)
			animator.Play("Action", -1, 0f);
		isIdle = false;
		idleTime = 0f;
	}

	/// <summary>
	/// Plays looping action actionType until another action replaces it.
	/// </summary>
	public virtual void LoopAction(int actionType, bool bImmediate)
	{
		animator.SetBool("Action", false);
		animator.SetBool("LoopAction", true);
		animator.SetFloat("LoopActionType", actionType);
		if(bImmediate)
			animator.Play("LoopAction", -1, 0f);
		isIdle = false;
	}

	/// <summary>
	/// Turns towards target, or towards position when target is null, about the vertical axis
	/// only: at once when bImmediate, else over the next frames.
	/// </summary>
	public virtual void LookAt(Transform target, Vector3 position, bool bImmediate)
	{
		Vector3 point = (target != null) ? target.position : position;
		Vector3 dir = point - transform.position;
		dir.y = 0;
		if(dir == Vector3.zero)
			return;

		lookRotation = Quaternion.LookRotation(dir);
		if(bImmediate)
		{
			transform.rotation = lookRotation;
			bTurn = false;
		}
		else
			bTurn = true;
	}

	public virtual void Update()
	{
		if(bTurn)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, turnSpeed * Time.deltaTime);
			if(Quaternion.Angle(transform.rotation, lookRotation) < 1f)
			{
				transform.rotation = lookRotation;
				bTurn = false;
			}
		}

		// A one-shot action ends near the end of its state, so the animator goes back to idle.
		if(animator.GetBool("Action"))
		{
			AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
			if((info.IsName("Action") || info.IsTag("action")) && info.normalizedTime > 0.9f)
				animator.SetBool("Action", false);
		}
		isIdle = !animator.GetBool("Action") && !animator.GetBool("LoopAction");

		if(persona && isIdle && personaActions != null && personaActions.Length > 0)
		{
			idleTime += Time.deltaTime;
			if(idleTime >= personaTime)
				Action(personaActions[Random.Range(0, personaActions.Length)], false, null);
		}
		else
			idleTime = 0f;
	}
}
