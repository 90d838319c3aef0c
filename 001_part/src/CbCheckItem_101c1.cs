/*
 * A check item that reacts when its assigned drag item enters its trigger, reports success or
 * failure through the base class, and deactivates its own object on success.
 */
using UnityEngine;

[System.Serializable]
public class CbCheckItem_101c1 : CbCheckItemBase {
    public Camera cam;
    public GameObject dragItem;
    private int count_CheckItem;
    private Ray ray;
    private RaycastHit hit;
    private Transform camTransform;
    private bool bStartAction;

    public override void OnTriggerEnter(Collider other) {
        if (dragItem == other.gameObject)
            CheckProcess();
    }
    public override void Awake() {
        base.Awake();
        if (!cam)
            cam = Camera.main;

        if (!cam)
            Debug.LogError("Can't find camera tagged MainCamera");
        else
            camTransform = cam.transform;
    }
    /// <summary>
    /// With order mode on, the owning game item decides whether this item is next in the order.
    /// Without order mode, any arrival counts as success. Nothing happens when no game item script
    /// is set.
    /// </summary>
    public override void CheckProcess() {
        if (miniGameItemScript != null)
        {
            if (miniGameItemScript.bOrderMode)
            {
                if (miniGameItemScript.CheckOrderMode(myGameObject))
                    SuccessStep();
                else
                    FailStep();
            }
            else
                SuccessStep();
        }
    }
    public override void SuccessStep() {
        base.SuccessStep();
        myGameObject.SetActive(false);
    }
    public override void FailStep() {
        base.FailStep();

    }
}
