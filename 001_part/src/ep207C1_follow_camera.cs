/*
 * While bFollow is set, copies target_pos's x onto move_cam each physics step, leaving the
 * camera's y and z untouched; StartFollow and StopFollow switch it.
 */
using UnityEngine;

[System.Serializable]
public class ep207C1_follow_camera : MonoBehaviour
{
    public Transform target_pos;
    public GameObject move_cam;
    public bool bFollow;

    // Use this for initialization
    public void Start()
    {	
	}

    public void FixedUpdate()
    {
        if (bFollow)
        {
            Vector3 tmpPos = move_cam.transform.position;
            tmpPos.x = target_pos.transform.position.x;
            move_cam.transform.position = tmpPos;
        }
    }

    public void StartFollow()
    {
        bFollow = true;
        
    }

    public void StopFollow()
    {
        bFollow = false;
    }
}
