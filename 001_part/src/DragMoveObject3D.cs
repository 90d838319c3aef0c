/*
 * Lets the pointer drag a target across a 7 by 4 area. While bDragStart is on, each frame casts a
 * ray from the camera through the first touch or the held left mouse button. A hit on obj_Collider
 * sets obj_Target's x and y from the hit's texture coordinate. ActionStart and SetDragStart enable
 * dragging at once, SetDragStop disables it, and the TimeCheck coroutine sets it on again after
 * delayTime.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DragMoveObject3D : MonoBehaviour {
    public GameObject obj_Target;
    public GameObject obj_Collider;
    public GameObject guide_Item;
    public GameObject[] obj_Colliders2;
    public Camera cam;
    public float delayTime;
    private bool bDragStart;
    private bool bActionStart;
    private object ray;
    private RaycastHit hit;
    private bool canMove = true;
    private Vector3 OrignPos;
    private Vector2 move;

    public virtual void Awake() {

        if (obj_Collider != null) {
            OrignPos = obj_Collider.transform.position;
            // Offsets of half the 7 by 4 scale centre the range on the collider, so texture
            // coordinate (0.5, 0.5) maps back to the collider's own x and y.
            OrignPos.x -= 3.5f;
            OrignPos.y -= 2f;
        }
    }
    public virtual void ActionStart() {
        // Dragging turns on immediately, and the delayed TimeCheck only sets bDragStart again. A
        // SetDragStop made during the delay is therefore overridden once delayTime passes.
        bDragStart = true;
        bActionStart = false;
        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
    }
    public virtual void ActionPlay() {
        bDragStart = true;
    }
    public virtual IEnumerator TimeCheck() {
        yield return new WaitForSeconds(delayTime);

        ActionPlay();
        yield return null;
    }
    public virtual void  Update() {
        if (!bDragStart) return;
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
                        // While the game is paused (timeScale zero) the hit is dropped and the
                        // guide stays visible.
                        if (Time.timeScale == 0) return;
                        if (hit.transform.gameObject == obj_Collider)
                        {
                            // The guide hides on the first valid hit, and nothing in this class
                            // shows it again.
                            guide_Item.SetActive(false);
                            // RaycastHit.textureCoord is only filled in for mesh colliders, so
                            // obj_Collider needs a MeshCollider for this mapping. Other colliders
                            // report (0, 0), which puts the target at the lower-left corner of the
                            // range.
                            move = hit.textureCoord;
                            move.x *= 7;
                            // Example: texture coordinate (0.25, 0.75) gives move (1.75, 3),
                            // placing the target 1.75 left of and 1 above the collider's centre.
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
        bDragStart = false;
    }
    public virtual void SetDragStart() {
        bDragStart = true;
    }
}
