using UnityEngine;

/// <summary>
/// A fish that wanders inside its boundary: it turns to a random point of the boundary's bounds
/// (at its own height), swims there at speed, and picks the next point. BehaviorStop ends the
/// wandering, so a subclass can take over the movement.
/// </summary>
public class FishBehavior : MonoBehaviour
{
    public GameObject boundary;
    public float speed = 1.0f;
    public float turnTime = 0.5f;

    protected bool isMoving = false;
    protected bool isTurning = false;
    protected bool bBehaviorStop = false;

    private Vector3 targetPos;

    protected virtual void Start()
    {
        TurnStart();
    }

    void TurnStart()
    {
        if (bBehaviorStop)
        {
            return;
        }

        Bounds area = boundary.renderer.bounds;
        targetPos = new Vector3(Random.Range(area.min.x, area.max.x), transform.position.y, Random.Range(area.min.z, area.max.z));

        isTurning = true;
        iTween.LookTo(gameObject, iTween.Hash("name", "Turn" + GetInstanceID(), "looktarget", targetPos, "time", turnTime,
                                              "easetype", "linear", "oncomplete", "TurnFinish"));
    }

    protected void TurnFinish()
    {
        isTurning = false;
        if (bBehaviorStop)
        {
            return;
        }

        isMoving = true;
        GetComponent<Animator>().SetFloat("Speed", speed);
        iTween.MoveTo(gameObject, iTween.Hash("name", "Move" + GetInstanceID(), "position", targetPos, "easetype", "linear",
                                              "speed", speed, "oncomplete", "MoveFinish"));
    }

    void MoveFinish()
    {
        isMoving = false;
        TurnStart();
    }

    protected void BehaviorStop()
    {
        bBehaviorStop = true;
        isTurning = false;
        isMoving = false;
        iTween.Stop(gameObject);
    }
}
