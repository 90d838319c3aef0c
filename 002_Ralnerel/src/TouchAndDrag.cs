using UnityEngine;

/// <summary>
/// 기본적인 터치시 1개의 오브젝트를 선택하여 드래그해주는 함수를 사용할 때 상속받아 사용하면 됩니다.
/// </summary>
public class TouchAndDrag : SHGameBase
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static Vector3 GetScreenPoint()
	{
		#if UNITY_EDITOR
		return Input.mousePosition;
		#else
		return (Vector3)Input.GetTouch(Input.touchCount-1).position;
        #endif
	}
	
	public static bool IsTouchDown()
	{
		#if UNITY_EDITOR
		if( Input.GetMouseButtonDown( 0 ) )
			return true;
		#else
		if( Input.touchCount > 0 )
		{
			if( Input.GetTouch( Input.touchCount-1 ).phase == TouchPhase.Began )
				return true;
		}
        #endif
		
		return false;
	}
	public static bool IsTouchDrag()
	{
		#if UNITY_EDITOR
		if( Input.GetMouseButton( 0 ) )
			return true;
		#else
		if(( Input.touchCount > 0 && Input.GetTouch(Input.touchCount-1).phase == TouchPhase.Moved )
		   || ( Input.touchCount > 0 && Input.GetTouch(Input.touchCount-1).phase == TouchPhase.Stationary ) )
        {
			return true;
        }
        #endif
		
		return false;
	}
	public static bool IsTouchUp()
	{
		#if UNITY_EDITOR
		if(Input.GetMouseButtonUp( 0 ) )
			return true;
		#else
		if( Input.touchCount > 0 )
		{
			if( Input.GetTouch( Input.touchCount-1 ).phase == TouchPhase.Ended )
				return true;
		}
        #endif
		
		return false;
	}
}
