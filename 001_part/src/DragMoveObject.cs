/*
 * Moves a target object across a plane by pointing at a collider. While dragging is enabled and
 * the delayed start has fired, each frame casts a ray from the camera through the touch or mouse
 * position. If the ray hits obj_Collider, the hit's texture coordinate is mapped onto the target's
 * x and y. ActionStart arms the delay timer, SetDragStart and SetDragStop toggle dragging, and
 * both flags must be on for Update to act.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DragMoveObject : MonoBehaviour {
    public GameObject obj_Target;
    public GameObject obj_Collider;
    public GameObject guide_Item;
    public Camera cam;
    public float delayTime;
    public bool bDragStart;
    private bool bActionStart;
    private object ray;
    private RaycastHit hit;
    private bool canMove = true;
    private Vector3 OrignPos;
    private Vector2 move;
    private int count;

    public virtual void Awake() {

        if (obj_Collider != null) {
            // The origin is the collider's centre shifted 3.5 left and 2 down, which is half of
            // the 7 by 4 scale applied in Update. Texture coordinate (0.5, 0.5) therefore lands
            // the target back on the collider's centre. The z stays the collider's, but Update
            // only writes x and y.
            OrignPos = obj_Collider.transform.position;
            OrignPos.x -= 3.5f;
            OrignPos.y -= 2f;
        }
    }
    public virtual void ActionStart() {
        // Stopping first restarts the delay from zero if ActionStart is called again before it
        // elapses. Once bActionStart is set, nothing in this class clears it.
        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
    }
    public virtual void ActionPlay() {
        bActionStart = true;
    }
    public virtual IEnumerator TimeCheck() {
        yield return new WaitForSeconds(delayTime);

        ActionPlay();
        yield return null;
    }
    public virtual void  Update() {
        if (!bDragStart || !bActionStart) return;
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                if (Input.touches[0].phase == TouchPhase.Began
                    || Input.touches[0].phase == TouchPhase.Moved)
                {
                    ray = cam.ScreenPointToRay(Input.touches[0].position);
                    if (Physics.Raycast((Ray)ray, out hit, 100))
                    {
                        // While timeScale is zero the hit is ignored, so the target and guide stay
                        // as they are.
                        if (Time.timeScale == 0) return;
                        if (hit.transform.gameObject == obj_Collider)
                        {
                            guide_Item.SetActive(false);
                            move = hit.textureCoord;
                            // Worked example: a hit at texture coordinate (1, 0) gives move (7,
                            // 0), placing the target 3.5 right of and 2 below the collider's
                            // centre.
                            move.x *= 7;
                            move.y *= 4;
                            float _tempX = OrignPos.x + move.x;
                            var _x = obj_Target.transform.position;
                            _x.x = _tempX;
                            obj_Target.transform.position = _x;
                            float _tempY = OrignPos.y + move.y;
                            var _y = obj_Target.transform.position;
                            _y.y = _tempY;
                            obj_Target.transform.position = _y;
                        }
                    }
                }
                if (Input.touches[0].phase == TouchPhase.Ended
                    || Input.touches[0].phase == TouchPhase.Canceled)
                    canMove = false;
            }
        }
        else
        {

            // Off Android and iPhone, holding the left mouse button drives the same mapping. The
            // mobile branch above reads only the first touch.
            if (Input.GetKey("mouse 0"))
            {
                ray = cam.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast((Ray)ray, out hit, 100))
                {
                    if (Time.timeScale == 0) return;
                    if (hit.transform.gameObject == obj_Collider)
                    {
                        guide_Item.SetActive(false);
                        move = hit.textureCoord;
                        move.x *= 7;
                        move.y *= 4;
                        float _tempX = OrignPos.x + move.x;
                        var _x = obj_Target.transform.position;
                        _x.x = _tempX;
                        obj_Target.transform.position = _x;
                        float _tempY = OrignPos.y + move.y;
                        var _y = obj_Target.transform.position;
                        _y.y = _tempY;
                        obj_Target.transform.position = _y;
                    }
                }
            }
        }
    }
    public virtual void SetDragStop() {
        // count only tallies start and stop calls for these log lines.
        Debug.Log("======= drag stop : " + count + ", " + delayTime);
        bDragStart = false;
        count++;
    }
    public virtual void SetDragStart() {
        Debug.Log("======== drag start : " + count + ", " + delayTime);
        bDragStart = true;
        count++;
    }
}
