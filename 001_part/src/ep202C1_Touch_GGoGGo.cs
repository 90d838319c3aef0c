using System;
using UnityEngine;

[Serializable]
public class ep202C1_Touch_GGoGGo : MonoBehaviour
{
    Transform target;
    Vector3 targetScreenPos;
    Vector3 targetOffset;
    Ray ray;
    RaycastHit hit;
    bool onMouseDrag = false;
    public Camera targetCamera;
    public GameObject touch_Icon;
    public GameObject touch_Effect_Heart;

    public void Start()
    {
    }
    
    public void Update()
    {
        ray = targetCamera.ScreenPointToRay(Input.mousePosition);		
		if(target==null && Input.GetMouseButtonDown(0))
	    {
	    	onMouseDrag = true;
	    	touch_Icon.SetActive(true);
	    	// Starts at once and repeats every 2 seconds; the release branch's CancelInvoke is
	    	// what stops it, also after a press that hit nothing.
	    	InvokeRepeating("Make_Effect", 0, 2);
	
	    	if(Physics.Raycast(ray, out hit, 50.0f))
	    	{
	    		if(Time.timeScale == 0) return;
	    		target = hit.transform;
	    		targetScreenPos = targetCamera.WorldToScreenPoint(target.position);
	    		// Offset from the object to the pointer at the object's own screen depth, so the
	    		// grab point stays under the finger and the camera distance never changes while
	    		// dragging.
	    		targetOffset = target.transform.position - targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
	    		// The int overload excludes 80, so the heart shows on 1 press in 80.
	    		if( UnityEngine.Random.Range( 0, 80 ) == 0 ) touch_Effect_Heart.SetActive(true);
	    	}
	    }
	    else if(onMouseDrag && Input.GetMouseButtonUp(0))			// 마우스를 떼면 moving에 false로 하여 다시 입력을 받을 준비를 한다.
	    {
	    	onMouseDrag = false;
	    	touch_Icon.SetActive(false);
	    	target = null;
	    	CancelInvoke();
	    }
		    
		// 버벅이는것을 해결하기 위해서 Update로 검사한다.
		if(target && onMouseDrag)			// 선택된 오브젝트가 있고 에니메이션(moving)이 아닐때 3d로 만들어줌(ray)
		{
			Vector3 t = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
			Vector3 targetPosition = targetCamera.ScreenToWorldPoint(t) + targetOffset;
			target.position = targetPosition;
		
			// touch effect sprite 모습 그대로 두면서 위치 할 수 있도록 한다.
			targetPosition = touch_Icon.gameObject.transform.position;
			// The icon follows the ray origin on x and y only; z is pinned to 1 below.
			targetPosition.x = ray.origin.x;
			touch_Icon.gameObject.transform.position = targetPosition;

			targetPosition = touch_Icon.gameObject.transform.position;
			targetPosition.y = ray.origin.y;
			touch_Icon.gameObject.transform.position = targetPosition;

			int temp;
			temp = 1;
			targetPosition = touch_Icon.gameObject.transform.position;
			targetPosition.z = temp;
			touch_Icon.gameObject.transform.position = targetPosition;
		}
    }
        
	public void Make_Effect()	// 같은 좌표에 프리팹을 사용해서 생성한뒤에 없앰
	{
		GameObject g = Instantiate(touch_Effect_Heart, new Vector3(-2.5f, -33.3f, 0.0f), Quaternion.identity);
		g.SetActive(true);
		// Lifetime matches the 2 second repeat, so about one heart exists at a time.
		GameObject.Destroy(g, 2.0f);
	}
}
