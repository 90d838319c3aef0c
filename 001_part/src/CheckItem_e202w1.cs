/*
 * A drop slot for a drag-and-drop matching game. Trigger callbacks record the first dragged object
 * that overlaps the slot and switch on the obj_CheckBoxEnter markers. Update watches the mouse,
 * and on release CheckProcess compares that object's indexDragItem with indexCheckItem. A match
 * tweens the object onto the slot and locks both of them. A mismatch shows dialog_Fail, then
 * resets or locks the slot depending on bFailMode and the base replay setting.
 */
using UnityEngine;

[System.Serializable]
public class CheckItem_e202w1 : CbCheckItemBase {
    GameObject dragItem;
    Vector3 tempPos;
    bool bStartDrag;
    public DragItem_e202w1 dragItemScript;

    public bool bFailMode;

    public AudioSource sound_Fail;
    public GameObject[] obj_CheckBoxEnter;

    public GameObject dialog_Fail;
    public GameObject dialog_Success;

    public float lobTime;

    public bool success;
    public GameObject pressSound;

    /// <summary>
    /// These are defaults only; Unity replaces serialized fields with inspector values after
    /// construction.
    /// </summary>
    public CheckItem_e202w1() {
        bFailMode = true;
        lobTime = 0.7f;
    }

    public override void Awake() {
        base.Awake();
        // This is where a matched item is sent: this slot's position with z lowered by 0.05.
        tempPos = transform.position;
        tempPos.z = (tempPos.z - 0.05f);
    }

    public override void ResetData() {
        base.ResetData();
        bStartDrag = false;
        dragItem = null;
        dragItemScript = null;
        gameObject.collider.enabled = true;
        for (int i = 0; i < obj_CheckBoxEnter.Length; i += 1) {
            obj_CheckBoxEnter[i].SetActive(false);
        }
    }

    public override void Update() {
        if (bStopProcess)
            return;

        // bStartDrag only pairs a mouse-down with the next mouse-up, so checking happens on
        // release while the item still overlaps the slot.
        if (bStartDrag) {
            if (Input.GetMouseButtonUp(0)) {
                bStartDrag = false;
                CheckProcess();
            }
        } else {
            if (Input.GetMouseButtonDown(0)) {
                bStartDrag = true;
            }
        }
    }

    public override void OnTriggerEnter(Collider other) {
        // Only the first overlapping object is kept. A second object with a different name clears
        // the candidate, so a release then checks nothing, though the markers stay on.
        if (dragItem != null) {
            if (dragItem.name != other.gameObject.name) {
                dragItem = null;
                dragItemScript = null;
                for (int i = 0; i < obj_CheckBoxEnter.Length; i += 1) {
                    obj_CheckBoxEnter[i].SetActive(true);
                }
            }
        } else {
            dragItem = other.gameObject;
            dragItemScript = (DragItem_e202w1)dragItem.GetComponent(typeof(DragItem_e202w1));

            for (int i = 0; i < obj_CheckBoxEnter.Length; i += 1) {
                obj_CheckBoxEnter[i].SetActive(true);
            }
        }
    }

    public override void OnTriggerExit(Collider other) {
        dragItem = null;
        dragItemScript = null;

        for (int i = 0; i < obj_CheckBoxEnter.Length; i += 1) {
            obj_CheckBoxEnter[i].SetActive(false);
        }
    }

    public override void CheckProcess() {
        if (dragItem == null)
            return;

        // For example, an item with indexDragItem 2 succeeds over a slot with indexCheckItem 2 and
        // fails over slot 3.
        if (dragItemScript.indexDragItem == indexCheckItem) {
            if (miniGameItemScript.bOrderMode) {

            } else {
                SuccessStep();
            }
        } else {
            FailStep();
        }
    }

    public override void SuccessStep() {
        dialog_Success.SetActive(true);
        pressSound.SetActive(false);
        base.SuccessStep();

        if (dragItem != null) {
            // The item eases onto tempPos over lobTime seconds, which is 0.7 by default.
            iTween.MoveTo(dragItem, iTween.Hash("position", tempPos, "time", lobTime, "easeType", iTween.EaseType.easeOutCubic));
        }

        // Freezing the item and disabling this collider keeps the matched pair from being dragged
        // or triggered again.
        if (dragItemScript != null)
            dragItemScript.StopProcess();

        gameObject.collider.enabled = false;
        for (int i = 0; i < obj_CheckBoxEnter.Length; i += 1) {
            obj_CheckBoxEnter[i].SetActive(false);
        }
    }

    public override void FailStep() {
        dialog_Fail.SetActive(true);
        // With bFailMode off, the slot just resets for another try and the base FailStep is
        // skipped.
        if (!bFailMode) {
            ResetData();
        } else {
            if (miniGameItemScript.bReplayModeOnFailure == false) {
                if (dragItemScript != null)
                    dragItemScript.StopProcess();

                gameObject.collider.enabled = false;
                for (int i = 0; i < obj_CheckBoxEnter.Length; i += 1) {
                    obj_CheckBoxEnter[i].SetActive(true);
                }
            }

            base.FailStep();
        }
    }
}
