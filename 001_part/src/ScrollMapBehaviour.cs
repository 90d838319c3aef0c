using UnityEngine;

/*
	스크롤 맵 기능 및 속도 설정
*/
[System.Serializable]
public class ScrollMapBehaviour : MonoBehaviour {
	
	//스크롤 속도
	public float speed;
	
	//1번째 맵
	public GameObject map1;
	
	//루트 위치
	public Transform map1EndPoint;
	
	//2번째 맵
	public GameObject map2;
	
	public Transform map2EndPoint;
	
	//스크롤 실행 여부
	bool isScrollMap = false;
	
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if(isScrollMap)
		{
		ScrollMap();
		}
		
		
	}
	
	//배경맵 겹쳐지는 부분 설정
	public virtual void OnTriggerEnter ( Collider other  ){
		
		// Object names are compared, not tags. On each swap point one map jumps to the other's
		// end, so the two maps leapfrog into an endless strip.
		string getTag = other.gameObject.name;
		
		if(getTag == "c_SwapPoint01") map2.transform.position = map1EndPoint.position;
		else if (getTag == "c_SwapPoint02") map1.transform.position = map2EndPoint.position;
	}
	
	/// <summary>
	/// Both maps move the same amount each frame so their seam stays closed. For example, speed 2
	/// with a 0.02 s frame moves each 0.04.
	/// </summary>
	public virtual void ScrollMap (){
		Vector3 map1Position = map1.transform.position;
		map1Position.x = map1.transform.position.x -(speed * Time.deltaTime);
		map1.transform.position = map1Position;
		
		Vector3 map2Position = map2.transform.position;
		map2Position.x = map2.transform.position.x -(speed * Time.deltaTime);
		map2.transform.position = map2Position;
	}
	
	public virtual void StopScrollMap (){
		isScrollMap = false;
	}
	
	public virtual void StartScrollMap ()
	{
		isScrollMap = true;
	}
	
	
	public virtual void SetSpeed (float v){
		speed = v;
	}
	
	public virtual float GetSpeed (){
	return speed;
	}
	
}
