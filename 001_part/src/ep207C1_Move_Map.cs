/*
 * Slides moveTarget along x by speed every physics step until StopAnimation sets bStop;
 * StartAnimation and SetSpeed resume it or change the rate.
 */
using UnityEngine;

[System.Serializable]
public class ep207C1_Move_Map : MonoBehaviour
{
    public float speed;
    public float interval;
    public float startInterval;
    public GameObject moveTarget;
    public bool bStop;
    
	// Use this for initialization
    public void Start()
    {

	}
	
    public void FixedUpdate()
    {
        if (bStop)
            return;

        Vector3 tmpPos = moveTarget.transform.position;
        // Per fixed step, not per second: 0.1 at 50 steps a second is 5 units a second.
        tmpPos.x += speed;
        moveTarget.transform.position = tmpPos;
    }

    public void StopAnimation()
    {
        bStop = true;
    }
    
    public void StartAnimation()
    {
        bStop = false;
    }

    public void SetSpeed(float value_speed)
    {
        speed = value_speed;
    }
}
