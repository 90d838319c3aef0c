/*
 * Moves a Unity object through a repeating iTween path of random waypoints inside the renderer
 * bounds of moveBoundary, and turns it to face its direction of travel on each physics step.
 * MoveStart picks the waypoints and starts the tween with itself as the completion callback, so
 * every finished path starts a new one. MoveCheck runs on each tween update and MoveStop runs when
 * the tween is halted, and both set the Animator's "Speed" float.
 */
using UnityEngine;
using System;

public class AnimalBehaviorAllowOverlap : MonoBehaviour {

    public GameObject moveBoundary;
    public float speed;


    Vector3 lastPos;
    public bool isLookAtMoveDirection = true;
    public bool isMoveAbleXAxis = true;
    public bool isMoveAbleYAxis = true;
    public bool isMoveAbleZAxis = true;


    /// <summary>
    /// The three waypoint transforms are reused by every MoveStart call, so the array length sets
    /// how many random points each path has.
    /// </summary>
    Transform[] path= new Transform[3];

    void Awake() {
        lastPos = transform.position;

        // The parent object is named after this object plus "path", which groups the waypoints in
        // the hierarchy.
        GameObject path_t = new GameObject();
        path_t.name = gameObject.name + "path";

        for (int i = 0; i < path.Length; i++) {
            path [i] = new GameObject().transform;
            path [i].parent = path_t.transform;
        }
    }
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

    void FixedUpdate() {
        LookAtMoveDirection();
    }

    void LookAtMoveDirection() {

        if(isLookAtMoveDirection == false) {
            return;
        }

        // Frames with no movement are skipped because LookRotation needs a non-zero direction, so
        // the object keeps its last facing.
        if (transform.position - lastPos != Vector3.zero)
            transform.rotation = Quaternion.LookRotation(transform.position - lastPos);

        // Updated every step, so the facing follows only the latest displacement.
        lastPos = transform.position;

    }

    void MoveStart() {



        for (int i = 0; i < path.Length; i++) {
        
            // Disabled axes keep the current coordinate; with isMoveAbleYAxis false, every
            // waypoint stays at the current height.
            float x = transform.position.x;
            float y = transform.position.y;
            float z = transform.position.z;

            if(isMoveAbleXAxis){
                // Center plus or minus half the size spans the bounds from min to max; center.x 5
                // with size.x 4 gives a range of 3 to 7.
                x = UnityEngine.Random.Range(moveBoundary.renderer.bounds.center.x - moveBoundary.renderer.bounds.size.x / 2, moveBoundary.renderer.bounds.center.x + moveBoundary.renderer.bounds.size.x / 2);    
            }

            if(isMoveAbleYAxis){
                y = UnityEngine.Random.Range(moveBoundary.renderer.bounds.center.y - moveBoundary.renderer.bounds.size.y / 2, moveBoundary.renderer.bounds.center.y + moveBoundary.renderer.bounds.size.y / 2);
            }

            if(isMoveAbleZAxis){
                z = UnityEngine.Random.Range(moveBoundary.renderer.bounds.center.z - moveBoundary.renderer.bounds.size.z / 2, moveBoundary.renderer.bounds.center.z + moveBoundary.renderer.bounds.size.z / 2);
            }

            path [i].position = new Vector3(x, y, z);



        }



        // The oncomplete callback calls MoveStart again with new waypoints, which loops the
        // movement until MoveStop halts it.
        iTween.MoveTo(gameObject, iTween.Hash("path", path, "easetype", "linear", "speed", speed, "onupdatetarget", gameObject, "onupdate", "MoveCheck", "oncompletetarget", gameObject, "oncomplete", "MoveStart"));
    }

    void MovePause() {
        iTween.Pause(gameObject);
    }

    void MoveResume() {
        iTween.Resume(gameObject);
    }

    void MoveStop() {
        // Speed is reset here because MoveCheck only sets it while the tween is updating.
        gameObject.GetComponent<Animator>().SetFloat("Speed", 0f);
        iTween.Stop(gameObject);
    }

    void MoveCheck() {
        gameObject.GetComponent<Animator>().SetFloat("Speed", speed);
    }

    void SetIsLookAtMoveDirection(bool b) {
        isLookAtMoveDirection = b;
    }
}
