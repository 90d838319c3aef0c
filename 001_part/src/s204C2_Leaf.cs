using UnityEngine;

/// <summary>
/// A leaf of the s204/C2 sweep. The broom (s204C2_controller_collect_leaf) pushes it by the drag's
/// offset in pixels, times power. On reaching the pile (a trigger tagged "CollisionBox", which the
/// broom does not push) it counts for the controller and is gone.
/// </summary>
public class s204C2_Leaf : MonoBehaviour
{
    public s204C2_controller_collect_leaf controller;
    public float power = 0.01f;     // world units per pixel of drag

    public virtual void Move(Vector3 offset)
    {
        transform.position += offset * power;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CollisionBox")
        {
            controller.SuccessStep();
            Destroy(gameObject);
        }
    }
}
