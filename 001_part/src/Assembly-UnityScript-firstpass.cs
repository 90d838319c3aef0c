/*
 * Provides the pieces and guide markers for the stacking game run by GameController_235C3_01.
 * Object_235C3_01 is a draggable piece whose core child is lifted on pick-up; on a miss the piece
 * tweens back to its base slot, and on a hit it tweens onto a stage point. The core's collider is
 * switched off around these moves. GuidePlan_235C3_01 is a marker whose mesh renderer is shown,
 * hidden, or blinked every 0.3 s by two Invoke calls that schedule each other.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GuidePlan_235C3_01 : MonoBehaviour
{
    public GameController_235C3_01 GameController;

    /// <summary>
    /// Compared with the controller's success count to choose which marker blinks.
    /// </summary>
    public int id;

    public float myY;

    /// <summary>
    /// Half-period of the blink in seconds.
    /// </summary>
    private float time;

    public GuidePlan_235C3_01()
    {
        time = 0.3f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Both pending blink calls are cancelled first; otherwise the next FlickerOff or FlickerOn
    /// would overwrite the steady state.
    /// </summary>
    public virtual void On()
    {
        if (IsInvoking("FlickerOff"))
        {
            CancelInvoke("FlickerOff");
        }
        if (IsInvoking("FlickerOn"))
        {
            CancelInvoke("FlickerOn");
        }
        ((MeshRenderer)this.GetComponent(typeof(MeshRenderer))).enabled = true;
    }

    public virtual void Off()
    {
        if (IsInvoking("FlickerOff"))
        {
            CancelInvoke("FlickerOff");
        }
        if (IsInvoking("FlickerOn"))
        {
            CancelInvoke("FlickerOn");
        }
        ((MeshRenderer)this.GetComponent(typeof(MeshRenderer))).enabled = false;
    }

    /// <summary>
    /// FlickerOn and FlickerOff each schedule the other, forming a blink loop that runs until On or
    /// Off cancels it.
    /// </summary>
    public virtual void FlickerOn()
    {
        ((MeshRenderer)this.GetComponent(typeof(MeshRenderer))).enabled = true;
        Invoke("FlickerOff", time);
    }

    public virtual void FlickerOff()
    {
        ((MeshRenderer)this.GetComponent(typeof(MeshRenderer))).enabled = false;
        Invoke("FlickerOn", time);
    }

    public virtual int GetID()
    {
        return id;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class Object_235C3_01 : MonoBehaviour
{
    /// <summary>
    /// Child that is lifted and lowered and that carries the collider toggled by SetCollider.
    /// </summary>
    public Transform core;

    /// <summary>
    /// A duration in seconds rather than a speed: 0.3 s for the return and the core lift, and a
    /// tenth of that (0.03 s) for the move onto a stage point.
    /// </summary>
    public float moveSpeed;

    public float upValue;

    public Transform baseTransform;

    public ObjectType_235C301 type;

    private Vector3 targetPoint;

    public Object_235C3_01()
    {
        moveSpeed = 0.3f;
        upValue = 0.35f;
        type = ObjectType_235C301.circle;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// The collider stays off while moving and comes back on only through the oncomplete callback
    /// CompleteGotoBasePosition.
    /// </summary>
    public virtual void GotoBasePosition()
    {
        SetCollider(false);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", baseTransform.position, "time", moveSpeed, "oncomplete", "CompleteGotoBasePosition", "oncompletetarget", this.gameObject));
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", baseTransform.localScale, "time", moveSpeed, "easetype", iTween.EaseType.linear));
    }

    public virtual void SetBasePosition(Transform t)
    {
        baseTransform = t;
        // For FallenCylinder this zeroes the quaternion's raw x component, not an Euler angle, and
        // writes the result back onto the passed transform itself, so the base marker is rotated
        // too.
        if (type == ObjectType_235C301.FallenCylinder)
        {
            Quaternion rotation = baseTransform.rotation;
            rotation.x = 0;
            baseTransform.rotation = rotation;
        }
    }

    public virtual void CompleteGotoBasePosition()
    {
        SetCollider(true);
    }

    /// <summary>
    /// Turns to yaw 13°, the same yaw the controller's DropObject gives fallen copies.
    /// </summary>
    public virtual void GotoTargetPosition(Vector3 v)
    {
        SetCollider(false);
        CoreDown();
        iTween.MoveTo(this.gameObject, iTween.Hash("position", v, "time", moveSpeed * 0.1f, "easeType", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("y", 13f, "time", moveSpeed * 0.1f, "easeType", iTween.EaseType.linear));
    }

    public virtual void Ready()
    {
        iTween.RotateTo(this.gameObject, iTween.Hash("x", 0, "y", 270, "z", 0, "time", 0.15f, "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Unlike GotoBasePosition this snaps at once and copies localRotation; the controller calls it
    /// when it replaces a toppled piece with a falling copy.
    /// </summary>
    public virtual void DropObject()
    {
        this.transform.position = baseTransform.position;
        this.transform.localRotation = baseTransform.localRotation;
        SetCollider(true);
    }

    public virtual void CoreUp()
    {
        // circle, cube and FallenCylinder rise along local y, cylinder along local z, and any
        // other type stays still.
        switch (type)
        {
            case ObjectType_235C301.circle:
            case ObjectType_235C301.cube:
            case ObjectType_235C301.FallenCylinder:
                iTween.MoveBy(core.gameObject, iTween.Hash("y", upValue, "time", moveSpeed, "islocal", true));
                break;
            default:
                if (type == ObjectType_235C301.cylinder)
                {
                    iTween.MoveBy(core.gameObject, iTween.Hash("z", upValue, "time", moveSpeed, "islocal", true));
                }
                break;
        }
    }

    /// <summary>
    /// Lowers the core at once along world y, while CoreUp tweens along a local axis, so the two
    /// cancel out only when that local axis points up in world space.
    /// </summary>
    public virtual void CoreDown()
    {
        float y = core.transform.position.y - upValue;
        Vector3 position = core.transform.position;
        position.y = y;
        core.transform.position = position;
    }

    public virtual void SetCollider(bool b)
    {
        // Only the first collider found is toggled, checked in the order sphere, box, mesh.
        if ((bool)(SphereCollider)core.gameObject.GetComponent(typeof(SphereCollider)))
        {
            ((SphereCollider)core.gameObject.GetComponent(typeof(SphereCollider))).enabled = b;
        }
        else if ((bool)(BoxCollider)core.gameObject.GetComponent(typeof(BoxCollider)))
        {
            ((BoxCollider)core.gameObject.GetComponent(typeof(BoxCollider))).enabled = b;
        }
        else if ((bool)(MeshCollider)core.gameObject.GetComponent(typeof(MeshCollider)))
        {
            ((MeshCollider)core.gameObject.GetComponent(typeof(MeshCollider))).enabled = b;
        }
    }

    public virtual void SetTargetPoint(Vector3 v)
    {
        targetPoint = v;
    }

    public virtual Vector3 GetTargetPoint()
    {
        return targetPoint;
    }

    public virtual Transform GetBaseTransform()
    {
        return baseTransform;
    }

    public virtual void Main()
    {
    }
}
