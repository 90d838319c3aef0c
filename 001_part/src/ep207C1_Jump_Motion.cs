/*
 * Bobs the object up by height and back down in a loop with iTween: each tween's oncomplete
 * callback only sets a flag, and Update consumes that flag to start the opposite tween. The loop
 * starts in Start when bActionStart is set, otherwise on ActionStart; Stop ends it.
 */
using UnityEngine;
[System.Serializable]
public class ep207C1_Jump_Motion : MonoBehaviour
{    
    public float playTime = 1;
    public float height = 1;
    public bool bPlayOnce;
    public iTween.EaseType jumpUpEaseType = iTween.EaseType.easeOutQuad;
    public iTween.EaseType jumpDownEaseType = iTween.EaseType.easeInQuad;
    public bool bActionStart = true;

    Vector3 change_Pos;
    Vector3 origin_Pos;

    bool bJumpUp;
    bool bJumpDown;
    GameObject myGameObject;
    // Use this for initialization
    public void Start()
    {
        Debug.Log("Hey");
        myGameObject = gameObject;
        // Both ends of the jump are fixed from the position at Start, e.g. y 2 with height 1 gives
        // a path between 2 and 3.
        origin_Pos = myGameObject.transform.position;
        change_Pos = origin_Pos;
        change_Pos.y += height;

        if (bActionStart)
            JumpDownComplete();
	}
    
    // Update is called once per frame
    public void Update()
    {
        if (bJumpUp)
        {
            bJumpUp = false;
            iTween.MoveTo(myGameObject, iTween.Hash("position", change_Pos, "time", playTime, "oncomplete", "JumpUpComplete", "oncompletetarget", gameObject, "easetype", jumpUpEaseType));            
        }
        else if (bJumpDown)
        {
            bJumpDown = false;
            iTween.MoveTo(myGameObject, iTween.Hash("position", origin_Pos, "time", playTime, "oncomplete", "JumpDownComplete", "oncompletetarget", gameObject, "easetype", jumpDownEaseType));            
        }
	}

    public void ActionStart()
    {
        JumpDownComplete();
    }

    public void JumpUpComplete()
    {
        bJumpDown = true;
    }
    
    public void JumpDownComplete()
    {
        bJumpUp = true;
    }

    /// <summary>
    /// Cancels the running tween and clears both flags so Update starts no new one, then snaps back
    /// to the start position.
    /// </summary>
    public void Stop()
    {
        iTween.Stop(myGameObject);
        bJumpDown = false;
        bJumpUp = false;
        myGameObject.transform.position = origin_Pos;
    }
}
