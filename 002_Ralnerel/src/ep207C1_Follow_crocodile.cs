/*
 * Keeps this object a fixed x distance behind a target on every physics step, with y and z held at
 * their starting values. Move tweens the first child along z with iTween, and its update and
 * complete callbacks pin the child's x and y to this object. Start must run before FixedUpdate
 * because it sets the child, the actor and the gap.
 */
using UnityEngine;

public class ep207C1_Follow_crocodile : MonoBehaviour {
	private Vector3 originPos;
	private Vector3 movePos;
	private int		index = 1;

	private float	interval;
	private GameObject horizontalMoveTarget;

	public Transform followingTarget;
	public float minInterval;
	public float maxInterval;
	public bool bClose;
	public ActorChar actor;

	void Start () {
		// Needs at least one child. That child is the one Move shifts along z.
		horizontalMoveTarget = transform.GetChild (0).gameObject;
		actor = horizontalMoveTarget.GetComponent<ActorChar> ();

		originPos = gameObject.transform.position;
		movePos = originPos;

		// The gap is measured once here. For example, a target at x 10 and an origin at x 7 keep
		// this object 3 behind.
		interval = followingTarget.position.x - originPos.x;
		minInterval = interval;
		maxInterval = minInterval + 2f;

		actor.LoopAction (6, false);
	}

	void FixedUpdate () {
	
		movePos.x = followingTarget.position.x - interval;
		gameObject.transform.position = movePos;

	}

	public void Move (int moveIndex) {
		maxInterval = minInterval + (2.5f - moveIndex);
		// The child moves 2 in z per index step, so going from index 1 to 2 shifts it by -2.
		iTween.MoveTo(horizontalMoveTarget, iTween.Hash("x", gameObject.transform.position.x, "z", horizontalMoveTarget.transform.position.z + (index - moveIndex) * 2, "time", 1.0f,"onupdate", "OnUpdate", "onupdatetarget", gameObject ,"oncomplete", "OnComplete","oncompletetarget", gameObject)); 
		index = moveIndex;
	}

	public void OnComplete () {
		horizontalMoveTarget.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, horizontalMoveTarget.transform.position.z);
	}

	public void OnUpdate () {
		horizontalMoveTarget.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, horizontalMoveTarget.transform.position.z);
		interval = followingTarget.position.x - gameObject.transform.position.x;
	}

	public void ChangePosition (int state) {
		if (state == ep207C1_huddle_info.SUCCESS) {
		}
	}
}
