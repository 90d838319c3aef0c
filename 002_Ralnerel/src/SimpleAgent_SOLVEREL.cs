/*
 * Moves a NavMeshAgent character to the clicked point. A click raycasts from the main camera,
 * places a marker effect, disables ActorChar and sets the agent's destination. Every frame the
 * agent's desired speed and heading are fed to SimpleLoco_SOLVEREL. On arrival the character
 * idles, the marker is removed, ActorChar is re-enabled, and a clicked CollisionBox is faced and
 * reported to ReciveMessageTarget.
 */
using UnityEngine;

public class SimpleAgent_SOLVEREL : MonoBehaviour {
	
	public GameObject particle;
	
	protected NavMeshAgent agent;
	protected Animator animator;
	protected SimpleLoco_SOLVEREL SimipleLoco;
	
	protected Object particleClone;	

	public bool isAgentMove = false;
	
	public GameObject target = null;
	
	public GameObject ReciveMessageTarget = null;
	
	public bool isTouchEnable = true;

	public AudioSource touchSound;
	
	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent>();
		agent.updateRotation = false;	//회전값은 이쪽에서 컨트롤함.

		animator = GetComponent <Animator>();
			
		SimipleLoco = new SimpleLoco_SOLVEREL(animator);
		particleClone = null;
	
	}
	
	protected void SetDestination()
	{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit = new RaycastHit();
				
			if(Physics.Raycast(ray, out hit))
			{
				
				if(Time.timeScale == 0) return;
				
				if(particleClone != null)
				{
					Destroy(particleClone);
					particleClone = null;
				}
	
				Quaternion eff_Rotation = new Quaternion(0, 0, 0, 0);
				
				if(particle != null)
				{
					Vector3 effPos;
					
					// On a CollisionBox the marker sits on the box's top face, at its centre
					// raised by half the collider height. The agent still heads for the raw hit
					// point.
					if(hit.transform.tag.Equals("CollisionBox"))
					{
						Debug.Log("Target CollisionBox");
						effPos = hit.transform.position;
						
						effPos.y += hit.transform.GetComponent<BoxCollider>().bounds.size.y / 2;
					}
					else
					{
						effPos = hit.point;
					}
					
					
					particleClone = Instantiate(particle, effPos , eff_Rotation);
					
					
					if(touchSound != null)
					{
						touchSound.Play();
					}
				}
				
				ActorChar actorChar = gameObject.GetComponent<ActorChar>();
				if(actorChar != null && actorChar.enabled) actorChar.enabled = false;

				agent.destination = hit.point;
				
				if(hit.transform.tag.Equals("CollisionBox"))
				{
					target = hit.transform.gameObject;
				}
				else
				{
					target = null;
				}

			}
		
	}
	
	
	protected void SetupAgentLocomotion()
	{
		if (AgentDone())
		{
			isAgentMove = false;
			
			SimipleLoco.Do(0, 0);
			
			if(particleClone != null)
			{
				Destroy(particleClone);
				particleClone = null;
			}
			
			
			ActorChar actorChar = gameObject.GetComponent<ActorChar>();
			if(actorChar != null && actorChar.enabled == false) actorChar.enabled = true;
			
			
			if(target != null)
			{
				// Only the target's x and z are used, so the character turns around the vertical
				// axis without tilting.
				transform.LookAt( new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z));
				
			}

			
			if(ReciveMessageTarget != null && target != null)
			{
				// target is cleared only here. Without ReciveMessageTarget, the character keeps
				// turning to face the box every frame while idle.
				ReciveMessageTarget.SendMessage("ReciveMessage", target);
				target = null;
			}
			
			
		}
		else
		{
			isAgentMove = true;
			
			
			float speed = agent.desiredVelocity.magnitude;
			// Rotating the desired velocity into local space makes the angle relative to the
			// facing direction: straight ahead gives 0 degrees, right gives 90, and left gives
			// -90.
			Vector3 velocity = Quaternion.Inverse(transform.rotation) * agent.desiredVelocity;
			float angle = Mathf.Atan2(velocity.x, velocity.z) * 180.0f / 3.14159f;
			
			SimipleLoco.Do(speed, angle);

		}
	}

	void OnAnimatorMove()
	{
		transform.LookAt(transform.position + agent.velocity);
		// Because agent rotation is off, the animator's root rotation sets the final facing on
		// each animation step.
		transform.rotation = animator.rootRotation;
	}	
	
	protected bool AgentDone()
	{
    	return !agent.pathPending && AgentStopping();
	}
	
	protected bool AgentStopping()
	{
		return agent.remainingDistance <= agent.stoppingDistance;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetButtonDown("Fire1") && isTouchEnable)
		{
			
			SetDestination();
			
		}
		
		
		
		SetupAgentLocomotion();
	}
}
