/*
 * Drags a target object with the mouse and pushes the objects overlapping its trigger by the
 * drag's screen-space movement. While the button is held inside the screen, the target follows the
 * pointer in world space and each pooled object gets a Move message with the frame's pixel offset.
 * Trigger events keep a 24-slot pool of overlapping objects, skipping those tagged CollisionBox.
 * SuccessStep counts completions, and at successTotalCount it stops the game and sends ActionStart
 * to endActionItem.
 */
using System;
using UnityEngine;

[System.Serializable]
public class s204C2_controller_collect_leaf : MonoBehaviour
{
    public bool bDragEnable = true;

    public Camera cam;
    public GameObject target;
    public GameObject endActionItem;
    public int successTotalCount;

    public AudioSource	sound_drag_short;
	public AudioSource sound_drag_long;
    
    // 카메라 월드 포인터
    Vector3 MousePos;
    /// <summary>
    /// Pointer position at the previous drag frame, in pixels, with z set to the negated camera z.
    /// </summary>
    Vector3 OrignPos;
    // 이동 완료 잎 수
    int successCount;

    // 발림 오브젝트 풀
    GameObject[] resourcePool;

    // 마우스 버튼
	bool mouseState;

    bool bGameEnd;

   
    // Use this for initialization
    public virtual void Start ()
    {
       
        // With no target set, the object carrying this script is dragged.
        if (target == null)
            target = gameObject;

        resourcePool = new GameObject[24];

        for (int i = 0; i < resourcePool.Length; i++)
        {
            resourcePool[i] = null;
        }

	}
	
	// Update is called once per frame
	public virtual void Update ()
    {

        // Once the success count is reached, input is no longer read at all.
        if (bGameEnd) return;
            

        if (Input.GetMouseButtonDown(0))
        {
            mouseState = true; //마우스 버튼 누른 상태

            // The negated camera z is the depth later handed to ScreenToWorldPoint.
            OrignPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, - cam.transform.position.z);
        }

        if (Input.GetMouseButtonUp(0))
        {
            mouseState = false;
        }

        if (mouseState == true && bDragEnable == true)
        {
			// Outside the screen the frame is skipped entirely, including the OrignPos update, so
			// the next offset is measured from the last in-screen point.
			if(Input.mousePosition.x<0 || Input.mousePosition.x>=Screen.width || Input.mousePosition.y<0 || Input.mousePosition.y >= Screen.height ) return;

            MousePos = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, - cam.transform.position.z));
            
            // 드래그 길이
			float _offsetX= (Input.mousePosition.x - OrignPos.x);
			float _offsetY= (Input.mousePosition.y - OrignPos.y);	
            
            // Moves of one pixel or less on both axes push nothing, but the target still follows
            // the pointer.
            if (Mathf.Abs(_offsetX) > 1 || Mathf.Abs(_offsetY) > 1)
            { 
				// At most one small axis is scaled by 5 per frame: dx 3, dy 10 gives (15, 10); dx
				// 8, dy 2 gives (8, 10); dx 2, dy 2 gives (10, 2).
				if( Mathf.Abs(_offsetX)<5) _offsetX*=5;
				else if( Mathf.Abs(_offsetY)<5) _offsetY*=5;

                for (int i = 0; i < resourcePool.Length; i++)
                {
                    // Slots past the filled ones are null and skipped.
                    if (resourcePool[i] == null) 
                        continue;

                    // Receivers without a Move method are skipped without error.
                    resourcePool[i].SendMessage("Move", new Vector3(_offsetX, _offsetY, 0), SendMessageOptions.DontRequireReceiver);
                }
            }

            target.transform.position = new Vector3(MousePos.x, MousePos.y, target.transform.position.z);
            // Resetting the origin every frame makes each offset the movement since the last
            // frame, not since the press.
            OrignPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, - cam.transform.position.z);
        }

	}

    public virtual void SuccessStep()
    {

        successCount += 1;

        if (successCount >= successTotalCount)
        {
            // 게임 종료
            bGameEnd = true;

            OnDragStop();

            // 애니메이션 시작
            endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 마우스 드래그 기능 끄기
    /// </summary>
    public virtual void OnDragStop()
    {
        bDragEnable = false;
    }

    /// <summary>
    /// 마우스 드래그 기능 켜기
    /// </summary>
    public virtual void OnDragStart()
    {
        bDragEnable = true;
    }

    public virtual void  OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag != "CollisionBox")
        {
            // The contains check keeps an object from being added twice.
            if (GetContainIndex(resourcePool, other.gameObject) < 0)
                Add(resourcePool, other.gameObject);
        }
    }

    public virtual void  OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag != "CollisionBox")
        {
            int idx = GetContainIndex(resourcePool, other.gameObject);
            if (idx >= 0)
                RemoveAt(resourcePool, other.gameObject);
        }
    }

    public virtual int GetContainIndex(GameObject[] arr, GameObject target)
    {
        int index = -1;
        for (int i = 0; i < arr.Length; i++)
        {
            if (target == arr[i])
            {
                index = i;
                break;
            }
        }

        return index;
    }

    public virtual void RemoveAt(GameObject[] arr, GameObject target)
    {
        bool check = false;
        // From the matching slot on, each entry takes the next one's value, closing the gap.
        for (int i = 0; i < arr.Length - 1; i++)
        {
            if (arr[i] == target)
                check = true;

            if (check)
                arr[i] = arr[i + 1];
        }
    }

    public virtual void Add(GameObject[] arr, GameObject target)
    {
        int length = arr.Length - 1;
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] == null)
            {
                length = i;
                break;
            }
        }

        // With no free slot, the last slot (index 23) is overwritten.
        arr[length] = target;        
    }
    public virtual void Main()
    {

    }
}
