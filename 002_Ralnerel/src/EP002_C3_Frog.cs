/*
 * Runs a frog through a jump-up, looping and jump-down sequence by combining Animator state
 * checks, iTween moves and audio clips. GoJumpUpPosition waits for Idle, plays the jump-up action
 * and tweens to JumpUpPosition. When that tween completes, it waits for Idle again and starts the
 * looping action with a looping croak. StopLoopJump clears the loop, waits for Idle, then tweens
 * down; on landing it resets the flags, plays a sound and spawns a water effect.
 */
using UnityEngine;
using System.Collections;

public class EP002_C3_Frog : MonoBehaviour
{
	public Transform DefaultPosition;
	public bool isJump = false;
	public Transform JumpUpPosition;
	public float fJumpUpActionSpeed;
	public Transform JumpDownPosition;
	public float fJumpDownActionSpeed;
	public GameObject Eff_Water;
	public GameObject SE_JumpUp;
	public GameObject SE_JumpDown;
	public GameObject SE_Frog;

	public bool isRunStart = false;
	public string[] FunctionName = new string[]{"GoJumpUpPosition", "LoopJump", "StopLoopJump", "GoJumpDownPosition"};
	
	public bool isRunStop = false;
	
	public string o___________o1 = "------------------------";
	public int nJumpUpActionType = 3;
	public float fJumpUpMoveTime = 0.5f;
	public float fJumpUpDelayTime = 0.3f;


	public string o___________o2 = "------------------------";	
	public int nJumpDownActionType = 2;
	public float fJumpDownMoveTime = 0.5f;
	public float fJumpDownDelayTime = 0.5f;

	public string o___________o3 = "------------------------";	
	
	// Use this for initialization
	void Start ()
	{
		if(DefaultPosition != null)
		{
			transform.position = DefaultPosition.position;
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void GoJumpUpPosition()
	{
		
		// isRunStart is cleared once the jump actually starts, after which isJump blocks further
		// jumps until landing.
		if(isRunStart == false)
		{
			isRunStart = true;
			StartCoroutine("GoJumpUpPositionCoroutine");
		}
	}
	
	IEnumerator GoJumpUpPositionCoroutine()
	{
		while(true)
		{
			if(isJump == false)
			{
				// Waiting for Idle on layer 0 keeps Play("Action") from cutting into another
				// animation.
				if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle"))
				{
					isJump = true;
					GetComponent<Animator>().SetFloat("ActionType", nJumpUpActionType);
					// A speed of zero or below leaves the Animator speed as it was last set.
					if (fJumpUpActionSpeed > 0)
					{
						GetComponent<Animator>().speed = fJumpUpActionSpeed;
					}
					GetComponent<Animator>().Play("Action");
					// With the defaults, movement starts 0.3 s after the action and arrives at 0.8
					// s, then GoJumpUpPositionComplete is called on this object.
					iTween.MoveTo(gameObject, iTween.Hash("position",JumpUpPosition,"time",fJumpUpMoveTime,"easetype",iTween.EaseType.linear,"delay",fJumpUpDelayTime,"oncomplete","GoJumpUpPositionComplete","oncompletetarget", gameObject));
					
					if(SE_JumpUp != null)
					{
						// The clip comes from SE_JumpUp's AudioSource but plays on this object's
						// own source.
						audio.clip = SE_JumpUp.audio.clip;
						audio.Play();
					}
					
					isRunStart = false;
					break;
				}
			}
			
			yield return null;
		}
	}
	
	void GoJumpUpPositionComplete()
	{
		StartCoroutine("GoJumpUpPositionCompleteCoroutine");
		
	}
	
	IEnumerator GoJumpUpPositionCompleteCoroutine()
	{
		while(true)
		{
			if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle"))
			{
				LoopJump();
				break;
			}
			
			yield return null;
		}
	}
	
	public void LoopJump()
	{
		GetComponent<Animator>().SetBool("LoopAction", true);
		
		if(SE_Frog != null)
		{
			audio.loop = true;
			audio.clip = SE_Frog.audio.clip;
			audio.Play();
		}
	}
	
	public void StopLoopJump()
	{
		// Only a frog that has jumped up and is not already stopping can stop; isJump stays true
		// until landing.
		if(isRunStop == false && isJump == true)
		{
			isRunStop = true;
			StartCoroutine("StopLoopJumpCoroutine");
		}
	}

	
	IEnumerator StopLoopJumpCoroutine()
	{
		while(true)
		{
			// If stop is requested before LoopJump has set LoopAction, this keeps polling each
			// frame until the loop begins.
			if(GetComponent<Animator>().GetBool("LoopAction") == true)
			{
				GetComponent<Animator>().SetBool("LoopAction", false);
				
				StartCoroutine("StopLoopJumpComplete");
				break;
			}
			
			yield return null;
		}
	}
	
	IEnumerator StopLoopJumpComplete()
	{
		while(true)
		{
			if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle"))
			{
				GoJumpDownPosition();
				break;
			}
			
			yield return null;
		}
	}
	
	public void GoJumpDownPosition()
	{
		// Turning loop off here makes the landing clip play only once.
		if(SE_Frog != null)
		{
			audio.loop = false;
			audio.Stop();
		}
		
		GetComponent<Animator>().SetFloat("ActionType", nJumpDownActionType);
		if (fJumpDownActionSpeed > 0)
		{
			GetComponent<Animator>().speed = fJumpDownActionSpeed;
		}
		GetComponent<Animator>().Play("Action");
		iTween.MoveTo(gameObject, iTween.Hash("position",JumpDownPosition,"time",fJumpDownMoveTime,"easetype",iTween.EaseType.linear,"delay",fJumpDownDelayTime,"oncomplete","GoJumpDownPositionComplete","oncompletetarget", gameObject));
	}

	void GoJumpDownPositionComplete()
	{
		// Clearing both flags re-enables GoJumpUpPosition and StopLoopJump for the next cycle.
		isRunStop = false;
		isJump = false;
		
		if(SE_JumpDown != null)
		{
			audio.clip = SE_JumpDown.audio.clip;
			audio.Play();
		}
	
		GameObject obj = Instantiate(Eff_Water);
		obj.transform.position = JumpDownPosition.position;
		// Activated explicitly so the clone shows even if the Eff_Water template is inactive.
		obj.SetActive(true);
	}
}
