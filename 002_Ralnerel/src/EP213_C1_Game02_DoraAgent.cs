using UnityEngine;

public class EP213_C1_Game02_DoraAgent : MonoBehaviour
{		
	public GameObject particle;					// effect particle which will be drawn to target location
	
	protected NavMeshAgent agent;
	protected Animator animator;
	protected SimpleLoco_SOLVEREL SimipleLoco;
	protected Object particleClone;
		
	public bool isAgentMove = false;

	public bool isTouchEnable = true;
	public GameObject target;
	public GameObject ReciveMessageTarget;
	public AudioSource touchSound;
	
	public GameObject[] TreeObjs;
	public GameObject[] StandPosition;
	public int nSelectIndex = 0;
	
	public GameObject[] CameraPositionObjs;

	//Item - Star Berry
	public GameObject StarBerry;

		// 도라 걸음마 사운드 추가
		public GameObject SE_Land;  
		public GameObject SE_Tree;  
	
	// Use this for initialization
	void Start () 
	{	
		// agent 컴포넌트를 캐싱합니다.
		agent = GetComponent<NavMeshAgent>();
		
		//최신에서는 구버전에서 snapping 문제가 생겨 패치되었다고 함.
		agent.updateRotation = false;
		
		// 애니메이터 파라메터를 설정하기 위해 애니메이터 레퍼런스를 읽어옵니다.
		animator = GetComponent<Animator>();
		
		// 캐릭터의 로코모션을 제어합니다.
		// 예전 기본 캐릭터에서 사용되었던 로코모션을 사용합니다.
		// (이 코드는 에셋 스토어에서 구매한 캐릭터의 모션을 사용하기 위한 것입니다.)
		SimipleLoco = new SimpleLoco_SOLVEREL(animator);
			
		particleClone = null;
		
	}

		/// <summary>
		/// StarBerry gets MoveStarBerry before the pause check, so it is sent even while timeScale
		/// is 0.
		/// </summary>
		public void SetDestination(RaycastHit hit) {
		StarBerry.SendMessage ("MoveStarBerry", SendMessageOptions.DontRequireReceiver);
		
			// While paused the tap is dropped: no effect, no sound and no new destination.
			if (Time.timeScale == 0) {
				return;
			}
		
		// Only one touch effect exists at a time. The previous one is removed before a new one is
		// spawned.
		if(particleClone != null)
		{
			Destroy(particleClone);
			particleClone = null;
		}
		
		//particle effect
		Quaternion quat = new Quaternion(0.0f,0.0f,0.0f,0.0f);
		if(particle != null)
		{
			Vector3 particle_position;
			if (hit.transform.tag.Equals ("CollisionBox")) {
				particle_position = hit.transform.position;
				// On a tree box the effect goes on top: the transform position raised by the
				// collider's full height. For example, y 1 with a bounds height of 4 places it at
				// y 5.
				particle_position.y += hit.transform.GetComponent<BoxCollider> ().bounds.size.y;
			} else {
				particle_position = hit.point;
			}
			particleClone = Instantiate(particle, particle_position, quat);
			if(touchSound != null)
			{
				touchSound.Play();
			}
		}
		
		// ActorChar stays off while walking and is turned back on in SetupAgentLocomotion on
		// arrival.
		ActorChar ActorScript = this.gameObject.GetComponent<ActorChar>();
			if (ActorScript != null && ActorScript.enabled) {
				ActorScript.enabled = false;	
			}

			bool isFoundChecek = false;							//오렌지 터치시 오렌지 발판으로 이동
			// A tree matches when the collider name contains its name. The first match wins, and
			// StandPosition must follow the same order as TreeObjs.
			for (int i=0; i<TreeObjs.Length; i++) {
				if(hit.collider.gameObject.name.Contains(TreeObjs[i].name)) {
					isFoundChecek = true;
					nSelectIndex = i;
					break;
				}
			}
		
		
			if (isFoundChecek) {
				agent.destination = StandPosition [nSelectIndex].transform.position;
			} else {
				// TreeObjs.Length means "not a tree". LookCamera uses it as an index, so
				// CameraPositionObjs needs one more entry than TreeObjs.
				nSelectIndex = TreeObjs.Length;
				agent.destination = hit.point;
			}

		
		if(hit.transform.tag.Equals("CollisionBox")) {
				target = hit.transform.gameObject;
				// 도라 나무 사운드 추가
				if(SE_Tree!= null) SE_Tree.audio.Play();
			} else {
				target = hit.transform.gameObject;
				// 도라 걸음마 사운드 추가
				if(SE_Land!= null) SE_Land.audio.Play();
			}
			

	}
	
	// Change for SimpleLoco if agent is set.
	// Recent, Unity Setup-Agent Fix cause agent rotation snapping at target then it chance for setting 'rotation' parameter of animator.
	protected void SetupAgentLocomotion()
	{
		if( AgentDone() ) 
		{		
			// Stop
			isAgentMove = false;
			SimipleLoco.Do(0.0f, 0.0f);
			
			// destory particle effect
			if(particleClone != null)
			{
				Destroy(particleClone);
				particleClone = null;
			}
			
			
			ActorChar ActorScript = this.gameObject.GetComponent<ActorChar>();
			if (ActorScript!=null && !ActorScript.enabled) {
				ActorScript.enabled = true;		
			}
		
			// Clearing target after ReciveMessage means the arrival message for a tree goes out
			// only once.
			if(ReciveMessageTarget != null && target != null) {
				if(target.transform.tag.Equals("CollisionBox") ) {
					// The target's x and z are used with Dora's own y, so she turns only around
					// the vertical axis.
					this.transform.LookAt(new Vector3(target.transform.position.x, this.transform.position.y, target.transform.position.z));
					ReciveMessageTarget.SendMessage("ReciveMessage", target, SendMessageOptions.DontRequireReceiver);
					target = null;
				} 
				LookCamera(nSelectIndex.ToString());
			}			
				
		}
		// Still Moving
		else
		{
			isAgentMove = true;
			
			// 그 도착지에서 위치 회전 모션 보완
			float turn = agent.desiredVelocity.magnitude;
			// Desired velocity is put in local space, so Atan2(x, z) gives the heading relative to
			// facing: 0 straight ahead, 90 right, -90 left. The factor 180/3.14159 converts
			// radians to degrees.
			Vector3 localDesVel = Quaternion.Inverse(this.transform.rotation) * agent.desiredVelocity;
			float Move_rot =Mathf.Atan2(localDesVel.x, localDesVel.z) * 180 / 3.14159f;
			SimipleLoco.Do(turn, Move_rot);
			
		}
	}
	
	
			//갈 곳을 바라본다.
	void OnAnimatorMove () { // 도라에게 언유드 애니메이션이 있을 경우 이상한 제자리 돌기 현상
			this.transform.LookAt (this.transform.position + agent.velocity);
			this.transform.rotation = this.animator.rootRotation;
	}
	
	// Whether agent has come to destination
	protected bool AgentDone() {
		// pathPending is checked first so that a path still being computed is not counted as
		// arrival.
		return ( !agent.pathPending && AgentStopping() );
	}
	
	// Whether agent is currently in "stopping" mode, within "stoppingDistance"
	protected bool AgentStopping() {
		return ( agent.remainingDistance <= agent.stoppingDistance );
	}
	
	// Update is called once per frame
	void Update () 
	{
			SetupAgentLocomotion();
	}	
	
	
	// //지형을 클릭하면 도명이가 지형을 바라본다.	
	public void LookCamera(string strIndex)
	{
		Vector3 vDora =this.gameObject.transform.position;
		Vector3 vCameraPosition = CameraPositionObjs [int.Parse (strIndex)].transform.position;
		// The axes are swapped on purpose. Atan2(dx, dz) measures yaw from +Z toward +X, which
		// matches a Y rotation: a camera straight along +X gives 90 degrees.
		float VpX = vCameraPosition.z - vDora.z;//Z축 거리
		float VpZ = vCameraPosition.x - vDora.x;//X축 거리

		float fRotY = Mathf.Atan2 (VpZ, VpX) * 57.29578f; //radian -> eular

		int nCountFor = 100;
		// This wraps the angle into 0–360. Atan2 returns -180 to 180, so one +360 is enough, and
		// the counter caps the loop at 100 passes.
		while ( fRotY < 0 || fRotY > 360 || nCountFor>0) {
						nCountFor--;
						if (fRotY < 0) {
								fRotY = fRotY + 360;
						} else if (fRotY > 360) {
								fRotY = fRotY - 360;
						} else {
								break;
						}
		}

		iTween.RotateTo (this.gameObject, new Vector3 (0, fRotY, 0), 0.5f);
	
		}

}
