/*
 * Plays a guide effect that travels from its start position to GuideEndPos with iTween while a
 * ParticleEmitter plays. OnEnable, and Start on the first run, capture the emitter's energies,
 * random velocity and the object's position. They then start StartMoving unless isStarting marks a
 * move as already running. StartMoving resets the object, restores the particles and tweens it.
 * For non-pingPong loops, endAnim and delayEndAnim shift the texture offset, zero the particle
 * energies, return the object, and then either repeat until loopCount is reached or deactivate the
 * GameObject.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Effect controller. 멀리가는 이펙트
/// 이동류 액션 (이팩트 등) 에 쓰이는 컨트롤러 하나로 묶음. 
/// </summary>

public class GuideController_Witch : MonoBehaviour {

    public GameObject animationObj;

    public Transform GuideEndPos;

	//효과를 강화.
    public ParticleEmitter particleEff;
	private float orgParticleMinVal;
	private float orgParticleMaxVal;
	private Vector3 orgParticleRndVal;

    public float speed = 0.9f;
    public Vector3 rndVelocity = new Vector3(1, 1, 1);

    public float startDelayTime = 0.5f;
	public int loopCount = 1;
	private int count;

	private float stime;

	public iTween.EaseType easeType;

    private Vector3 originPos;

	public iTween.LoopType loopType;	

	private float offset = 0.5f;

	public bool isAwakeActive;		//Awake시에 isStarting = false 주기. 시작 안해줌. OnEnable, OnDisable로 조절하거나 Timing을 조절함.
	public bool isStarting;			//PlayingMode의 START버튼 Effect재생..?을 만나게 되면 false로 해준다.


	void Start () {
		
		//애니메이션 동작함.

		if( isAwakeActive ){				//Awake시에 isStarting = false 주기. 시작 안해줌.
			// On the first enable OnEnable runs before Start and may already have begun a move;
			// stopping coroutines here leaves one fresh StartMoving for isAwakeActive objects.
			StopAllCoroutines();
			isStarting = false;
		}

		if( !isStarting ){
            Debug.Log("start");
            StartCoroutine(StartMoving(startDelayTime));
		}
		
		orgParticleMinVal = particleEff.minEnergy;
		orgParticleMaxVal = particleEff.maxEnergy;
		orgParticleRndVal = particleEff.rndVelocity;
		originPos = animationObj.transform.position;
	}
	

	/// <summary>
	/// Restoring the captured values here means the next OnEnable, which captures them again, reads
	/// the originals rather than the zeros delayEndAnim leaves.
	/// </summary>
	void OnDisable(){
		particleEff.rndVelocity = new Vector3(1, 1, 1);
		animationObj.renderer.sharedMaterial.SetTextureOffset("_MainTex",  new Vector2(0.5f, 0));
		particleEff.minEnergy = 0;
		particleEff.maxEnergy = 0;
		particleEff.minEnergy = orgParticleMinVal;
		particleEff.maxEnergy = orgParticleMaxVal;
		particleEff.rndVelocity = orgParticleRndVal;
		stime = 0;
		offset = 0.5f;

	}

	void OnEnable(){

		if( isAwakeActive ){				//Awake시에 isStarting = false 주기. 시작 안해줌.
			isStarting = false;
		}

		count = 0;
		orgParticleMinVal = particleEff.minEnergy;
		orgParticleMaxVal = particleEff.maxEnergy;
		orgParticleRndVal = particleEff.rndVelocity;
		originPos = animationObj.transform.position;
		
		if( !isStarting ){
			StartCoroutine(StartMoving(startDelayTime));
		}
	}

	void Update () {

		if (loopType != iTween.LoopType.pingPong) {
			// Adds the seconds since launch, not frame time, so once those pass 3 the reset below
			// fires every frame. offset alternates: Abs(0.5 - 0.5) = 0, then Abs(0 - 0.5) = 0.5.
			stime = stime += Time.realtimeSinceStartup;
			
			if( stime >= 3.0f ){
				stime = 0;
				
				//최초 시간 0.5임. 앞에서 0.5에서 시작해서 한번 움직여 줬음.
				offset = Mathf.Abs(offset - 0.5f);
				
					
			}
		}

	}

	void ActiveMoveHand(){


		// Clearing isStarting lets the next OnEnable start the move again.
		isStarting = false;			//만나게 되면 false로 해준다.

	}


	private IEnumerator StartMoving( float delay  ){
        Debug.Log("Corutine");
		// Set before the first yield, so a Start or OnEnable in the same frame already sees the
		// move as running.
		isStarting = true;
		
		yield return new WaitForSeconds(delay);
		
		animationObj.transform.position = originPos;
		animationObj.renderer.sharedMaterial.SetTextureOffset("_MainTex",  new Vector2(0.5f, 0));
		yield return new WaitForSeconds(0.3f);
		
		particleEff.minEnergy = orgParticleMinVal;
		particleEff.maxEnergy = orgParticleMaxVal;
		particleEff.rndVelocity = orgParticleRndVal;

        animationObj.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0, 0));


		// Only non-pingPong tweens call endAnim on completion; a pingPong tween loops without
		// reaching delayEndAnim, so count and loopCount never apply to it.
		if (loopType != iTween.LoopType.pingPong) {

			iTween.MoveTo(animationObj, iTween.Hash(
			"x" , GuideEndPos.position.x,
			"y" , GuideEndPos.position.y,
			"z" , GuideEndPos.position.z,
			"speed", speed, "delay", 0.5f, "looptype", loopType, 
			"easetype", easeType,  "oncomplete","endAnim",
			"oncompletetarget", this.gameObject));
		} else {
			iTween.MoveTo(animationObj, iTween.Hash(
				"x" , GuideEndPos.position.x,
				"y" , GuideEndPos.position.y,
				"z" , GuideEndPos.position.z,
				"speed", speed, 
				"delay", 0.5f, 
				"looptype", loopType, 
				"easetype", easeType));
		}

	}



    void startAnim()
    {
		animationObj.renderer.sharedMaterial.SetTextureOffset("_MainTex",  new Vector2(0, 0));
    }

    void endAnim()
    {
        StartCoroutine(delayEndAnim(0.5f));
    }


	//repeat에서 CPU 튀는 문제..잠시 쉬었다 가자.
	private IEnumerator delayEndAnim( float delay ){
		
		yield return new WaitForSeconds( delay );
		
		if (loopType != iTween.LoopType.pingPong) {
			animationObj.renderer.sharedMaterial.SetTextureOffset("_MainTex",  new Vector2(0.5f, 0));	//Play단계 빈화면...앞에 효과 없음.
		
		}
		
		yield return new WaitForSeconds(0.3f);
		
		particleEff.minEnergy = 0;
		particleEff.maxEnergy = 0;
		animationObj.transform.position = originPos;
		
		// count is zeroed in OnEnable. With loopCount 1 the first pass makes it 1, which is not
		// below 1, so the object deactivates; loopCount 3 gives three passes.
		if (++count < loopCount)
		{
			StartCoroutine(StartMoving(0.1f));
		}
		else
		{
			gameObject.SetActive(false);
		}
		
	}

}
