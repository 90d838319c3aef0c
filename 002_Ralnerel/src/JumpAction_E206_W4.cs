/*
 * Makes the object jump up by jumpYPos, bob near the peak and land back where it started.
 * ActionStart records the start position and tweens upward. JumpUpComplete starts a bobbing loop
 * that restarts itself through iTween's oncomplete, and it schedules JumpDown after delayTime.
 * JumpDown stops the object's tweens, which ends the loop, and moves it back to the start.
 */
using UnityEngine;

public class JumpAction_E206_W4 : MonoBehaviour {

    public iTween.EaseType jumpUpEasetype;
    public iTween.EaseType jumpDownEasetype;

    public float playTime = 1.0f;
    float jumpPositionY;
    public float jumpYPos;
    Vector3 originPosition;
    int jumpCount;

    public float delayTime;


	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void ActionStart()
    {
        originPosition = transform.position;

        jumpPositionY = originPosition.y + jumpYPos;
        
        iTween.MoveTo(gameObject, iTween.Hash("y", jumpPositionY, "time", playTime, "easetype", jumpUpEasetype,
                                              "oncomplete", "JumpUpComplete", "oncompletetarget", gameObject));

    }
    void JumpUpComplete()
    {
        idleActionStart();
        Invoke("JumpDown", delayTime);
    }

    void idleActionStart()
    {
        // Even counts sink a tenth of jumpYPos below the peak and odd counts rise a tenth above
        // it; e.g. from y = 0 with jumpYPos = 1 the object swings between 0.9 and 1.1.
        if (jumpCount % 2 ==0)
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", jumpPositionY - jumpYPos / 10, "time", playTime, "easetype", iTween.EaseType.easeInQuad,
                                              "oncomplete", "idleActionStart", "oncompletetarget", gameObject));
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", jumpPositionY + jumpYPos / 10, "time", playTime, "easetype", iTween.EaseType.easeOutQuad,
                                              "oncomplete", "idleActionStart", "oncompletetarget", gameObject));
        }
        // jumpCount is never reset, so a later jump continues the alternation where the last one
        // stopped.
        jumpCount++;
    }

    void JumpDown()
    {
        // Stopping first ends the bobbing loop, which would otherwise keep restarting itself.
        iTween.Stop(gameObject);
        iTween.MoveTo(gameObject, iTween.Hash("position", originPosition, "time", playTime, "easetype", jumpDownEasetype));
    }

    int GetJumpCount()
    {
        // Returns -1 after an even number of bobs and 1 after an odd number.
        if(jumpCount % 2 == 0)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }


}
