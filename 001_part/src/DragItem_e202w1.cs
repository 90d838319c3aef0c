/*
 * Lets the player drag this object with the mouse. A mouse-down whose raycast lands on the object
 * starts a drag, pulls the object to z -0.1, turns on pressSound and messages the press object.
 * FixedUpdate then moves the Rigidbody so the object follows the cursor. Mouse-up ends the drag,
 * messages release and returns the object to its starting local position. StopProcess freezes all
 * of this, and ResetData clears the flags and restores the position.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class DragItem_e202w1 : MonoBehaviour {
    public Camera cam;

    public int indexDragItem;
    public AudioSource sound_Click;
    public GameObject press;
    public GameObject release;
    public GameObject pressSound;

    Rigidbody myRigidbody;
    Transform myTransform;
    GameObject myGameObject;

    bool canMove;
    bool bStopProcess;

    Ray ray;
    RaycastHit hit;
    Transform camTransform;

    float dragZPos;
    Vector3 originPos;
    GameObject temp;

    public DragItem_e202w1() {
    }

    public virtual void Awake() {
        // Components are cached once, and originPos is the local position that every release and
        // ResetData return to.
        myRigidbody = rigidbody;
        myTransform = transform;
        myGameObject = gameObject;
        originPos = transform.localPosition;
        dragZPos = (myTransform.position.z - 0.05f);

        // This falls back to the main camera. With neither camera, Awake stops before camTransform
        // and the flags are set.
        if (!(bool)cam)
            cam = Camera.main;

        if (!(bool)cam)
            return;

        camTransform = cam.transform;

        canMove = false;
        bStopProcess = false;
    }

    public virtual void ResetData() {
        canMove = false;
        bStopProcess = false;
        ResetPos();
    }

    public virtual void ResetPos() {
        if (myTransform != null)
            myTransform.localPosition = originPos;
    }

    public virtual void StopProcess() {
        bStopProcess = true;
    }

    public virtual void Update() {
        if (bStopProcess)
            return;

        if (canMove) {
            if (Input.GetMouseButtonUp(0)) {
                pressSound.SetActive(false);
                if (temp != null) {
                    Vector3 v;
                    v = temp.transform.position;
                    v.z = 0;
                    temp.transform.position = v;
                    temp = null;
                }
                if (release != null)
                    release.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

                canMove = false;
                // Every release sends the object back to originPos.
                ResetPos();
            }
        } else {
            if (Input.GetMouseButtonDown(0)) {
                ray = cam.ScreenPointToRay(Input.mousePosition);
                // Only the nearest hit within 100 units counts, and only when that hit is this
                // object.
                if (Physics.Raycast(ray, out hit, 100f)) {
                    // Clicks are ignored while Time.timeScale is 0.
                    if (Time.timeScale == 0)
                        return;
                    if (hit.transform.gameObject == myGameObject) {
                        temp = hit.transform.gameObject;
                        Vector3 v2;
                        v2 = hit.transform.position;
                        v2.z = -0.1f;
                        hit.transform.position = v2;
                        pressSound.SetActive(true);
                        if (press != null)
                            press.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

                        canMove = true;

                        if (sound_Click != null)
                            sound_Click.Play();
                    }
                }
            }
        }
    }

    public virtual void FixedUpdate() {
        if (bStopProcess)
            return;

        if (!canMove)
            return;

        Vector3 mousePos;
        Vector3 delta;
        mousePos = Input.mousePosition;
        // The depth passed to ScreenToWorldPoint is the object's z distance from the camera, so
        // the cursor point lands in the object's plane. For example, an object at z -0.1 with the
        // camera at z -10 gives a depth of 9.9. The difference from the current position is the
        // step to take.
        delta = ((cam.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, (myTransform.position.z - camTransform.position.z))) - myTransform.position));

        Vector3 movePos;
        movePos = (myRigidbody.position + delta);

        // MovePosition moves the body through the physics step rather than setting the transform
        // directly; RequireComponent guarantees the Rigidbody exists.
        myRigidbody.MovePosition(movePos);
    }

    public virtual void SetIndex(int index) {
        indexDragItem = index;
    }

    public virtual void Main() {
    }
}
