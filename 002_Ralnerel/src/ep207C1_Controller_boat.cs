/*
 * Moves a boat along x every physics step and reacts to obstacles on its course. Move shifts the
 * boat between three z lanes with iTween, while OnUpdate and OnComplete keep its x and y pinned to
 * the parent. FixedUpdate applies one of four exclusive modes in priority order (jump rise, jump
 * fall, boost recovery, spin after a failed obstacle), then adds speed to the target's x.
 * OnTriggerEnter picks the mode from the obstacle hit. Nothing moves until MoveStart is received,
 * and Stop ends movement for good.
 */
using UnityEngine;
using System.Collections;

public class ep207C1_Controller_boat : MonoBehaviour 
{
    public GameObject target;
    public GameObject controller;
    public GameObject eff;
    public GameObject eff_jump_end;
    public float speed = 0.1f;
    public bool bStart;
    public AudioSource sound_move;
    //private
    private int state = 1;               // 1 is middle
    private float originZ = 0;
    private float interval = 2;
    private float originSpeed = 0;
    private int triggerInfo = -1;
    private bool bInterruptEnter = false;
    private bool bForceEnter = false;
    private bool bGameEnd = false;
    private bool bRotation = false;
    private bool bJumpStart = false;
    private bool bJumpEnd = false;
    private float jumpLimitHeight = 1;
    private int rotationCount = 0;
    private int jumpCount = 0;
    private float jumpYChange = 0;
	// Use this for initialization
	void Start () {
        // originZ is the middle lane's z, and Move places the other lanes interval units to either
        // side of it.
        originZ = this.gameObject.transform.position.z;
        originSpeed = speed;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    private void MoveStart()
    {
        bStart = true;
    }
    private void MoveStop()
    {
        bStart = false;
    }

    void FixedUpdate()
    {
        if (bGameEnd || !bStart) return;
        Vector3 pos = target.transform.position ;
        if (bJumpStart)
        {
            jumpCount++;
            // Rise steps shrink as 0.25/jumpCount: 0.25, 0.125, 0.083 and so on. With
            // jumpLimitHeight 1, the sum first passes 1 on the 31st step, which ends the rise.
            pos.y += 0.25f / jumpCount;
            jumpYChange += 0.25f / jumpCount;
            // y is rounded to hundredths each step, so the actual height can differ slightly from
            // jumpYChange.
            pos.y = Mathf.Round(pos.y / 0.01f) * 0.01f;
            speed *= 0.99f;
            if (jumpYChange > jumpLimitHeight)
            {
                bJumpStart = false;
                bJumpEnd = true;
            }
            // 5 / jumpCount is integer division, adding 5, 2, 1, 1, 1 and then 0 degrees. From
            // level, a jump therefore tilts about 10 degrees.
            if (target.transform.eulerAngles.z > 17)
            {
                target.transform.eulerAngles = new Vector3(target.transform.eulerAngles.x, target.transform.eulerAngles.y, 17);

            }
            else
                target.transform.eulerAngles = new Vector3(target.transform.eulerAngles.x, target.transform.eulerAngles.y, target.transform.eulerAngles.z + 5 / jumpCount);
            
        }
        else if (bJumpEnd)
        {
            // The fall retraces the rise, undoing each step's 0.25/jumpCount before counting
            // jumpCount down, while speed grows 1% per step.
            pos.y -= 0.25f / jumpCount;
            jumpYChange -= 0.25f / jumpCount;
            jumpCount--;
            speed *= 1.01f;
            pos.y = Mathf.Round(pos.y / 0.01f) * 0.01f;
            // The fall ends at whichever comes first: the climb is undone, y drops below 0.5, or
            // the steps run out. Then every mode flag clears and speed returns to originSpeed.
            if (jumpYChange <= 0 || pos.y < 0.5 || jumpCount <= 0)
            {
                jumpCount = 0;
                jumpYChange = 0;
                bJumpEnd = false;
                bForceEnter = false;
                bInterruptEnter = false;
                speed = originSpeed;
                StartCoroutine("SetJumpEndEffects");
                iTween.RotateTo(target, iTween.Hash("z", target.transform.localRotation.z, "time", 2f, "easetype", iTween.EaseType.easeOutElastic));
                controller.SendMessage("EnableCheckItem", true, SendMessageOptions.DontRequireReceiver);
                controller.SendMessage("StartFollowing", true, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (bForceEnter)
        {
            // Each step scales speed by the frame time. Once it is at or below originSpeed, it is
            // reset and control returns to the controller.
            speed *= Time.deltaTime;
            if (speed <= originSpeed)   //speed check
            {
                speed = originSpeed;
                bForceEnter = false;
                //Main Controller Set True
                controller.SendMessage("EnableCheckItem", true, SendMessageOptions.DontRequireReceiver);
                //Main Controller SendMessage True
                controller.SendMessage("StartFollowing", true, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (bInterruptEnter)
        {
            // The spin adds 20 / (rotationCount + 1) whole degrees per step: 20, 10, 6 and then 5.
            // It runs for four turns before speed and control return. The first turn's 20s land on
            // 340 exactly (the next step wraps to 0), so the turn ends at 340.
            this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y + 20 / (rotationCount+1), this.transform.eulerAngles.z);
            if(this.transform.eulerAngles.y >= 340)
            {
                if(rotationCount <3)
                {
                    rotationCount++;
                    this.gameObject.transform.eulerAngles = new Vector3(this.gameObject.transform.eulerAngles.x, 0, this.gameObject.transform.eulerAngles.z);
                }
                else
                {
                    //Main Controller Set True
                    controller.SendMessage("EnableCheckItem", true, SendMessageOptions.DontRequireReceiver);
                    this.gameObject.transform.eulerAngles = new Vector3(this.gameObject.transform.eulerAngles.x, 0, this.gameObject.transform.eulerAngles.z);
                    speed = originSpeed;
                    bInterruptEnter = false;
                    rotationCount = 0;
                    // eff is turned off by a failure or a jump and turned back on here when the
                    // spin ends.
                    eff.SetActive(true);
                }
            }
        }
        // Every mode, and plain running, ends by moving the target's x by speed, so speed is in
        // units per physics step.
        pos.x += speed;
        target.transform.position = pos;
    }
    public void Move(int index)
    {
        // Choosing the current lane does nothing, so no sound or tween plays.
        if (index == state) return;
        sound_move.Play();
        state = index;
        // With the default interval of 2, states 0, 1 and 2 give z values of originZ + 2, originZ
        // and originZ - 2. The x goal is the target's current x.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", target.transform.position.x,
                                                 "z", originZ + interval * (1 - state),
                                                 "time", 0.5f,
                                                 "onupdate", "OnUpdate",
                                                 "onupdatetarget", this.gameObject,
                                                 "oncomplete", "OnComplete",
                                                 "oncompletetarget", this.gameObject));
        
    }
    void OnComplete()
    {
        this.gameObject.transform.position = new Vector3(this.gameObject.transform.parent.position.x, this.gameObject.transform.parent.position.y, this.gameObject.transform.position.z);
    }
    void OnUpdate()
    {
        this.gameObject.transform.position = new Vector3(this.gameObject.transform.parent.position.x, this.gameObject.transform.parent.position.y, this.gameObject.transform.position.z);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CollisionBox")
        {
            // Every collision box needs an ep207C1_huddle_info component, and its GetInfo result
            // picks the reaction.
            triggerInfo = other.gameObject.GetComponent<ep207C1_huddle_info>().GetInfo();
            if (triggerInfo == ep207C1_huddle_info.SUCCESS)
            {
                controller.SendMessage("EnableCheckItem", false, SendMessageOptions.DontRequireReceiver);
                controller.SendMessage("StartFollowing", false, SendMessageOptions.DontRequireReceiver);
                controller.SendMessage("ChangeCrocPosition", triggerInfo, SendMessageOptions.DontRequireReceiver);
                // On a success, SpeedUp holds 2.5 times originSpeed for one second, then hands
                // over to the recovery mode.
                StartCoroutine(SpeedUp());
            }
            else if (triggerInfo == ep207C1_huddle_info.FAIL)
            {
                controller.SendMessage("EnableCheckItem", false, SendMessageOptions.DontRequireReceiver);
                controller.SendMessage("ChangeCrocPosition", triggerInfo, SendMessageOptions.DontRequireReceiver);
                // A failure cuts speed to 27.5% and starts the spin.
                speed *= 0.275f;
                bInterruptEnter = true;
                eff.SetActive(false);
            }
            // The box's collider is turned off so the same obstacle can't trigger again.
            other.gameObject.collider.enabled = false;
        }
        else if (other.gameObject.name == "jump")
        {
            controller.SendMessage("StartFollowing", false, SendMessageOptions.DontRequireReceiver);
            controller.SendMessage("ChangeCrocPosition", ep207C1_huddle_info.JUMP, SendMessageOptions.DontRequireReceiver);
            // If the jump object's parent has a second child, that child is destroyed when the
            // jump starts.
            if (other.gameObject.transform.parent.childCount > 1)
            {
                Destroy(other.gameObject.transform.parent.GetChild(1).gameObject);
            }
            bJumpStart = true;
            // The jump starts at five times originSpeed, and the rise trims it by 1% per step.
            speed = originSpeed * 5;
            eff.SetActive(false);
        }
        
    }

    IEnumerator SpeedUp()
    {
        speed = originSpeed * 2.5f;
        yield return new WaitForSeconds(1f);
        bForceEnter = true;
    }

    IEnumerator SpeedDown()
    {
        speed = originSpeed / 40f;
        yield return new WaitForSeconds(1f);
        speed = originSpeed;
    }

    IEnumerator SetJumpEndEffects()
    {
        eff_jump_end.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        // Once the jump-end effect is hidden, the normal eff comes back on.
        eff_jump_end.SetActive(false);
        eff.SetActive(true);
    }

    public void Stop()
    {
        // FixedUpdate checks bGameEnd first, and nothing clears it, so the boat stays stopped.
        bGameEnd = true;
    }
}
