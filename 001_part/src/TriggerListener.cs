using UnityEngine;

[System.Serializable]
public class TriggerListener : MonoBehaviour {
	
	//게임 컨트롤러 object
	public GameController GameController;
	
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	//카메라 바깥의 BOX와의 트리거를 체크하여 UFO와 결합하도록 하기위한 리스너 이다.
	public virtual void OnTriggerEnter ( Collider other  ){
		
		// Every entering collider is forwarded. GameController keeps only "flower(Clone)".
		GameController.TriggerListener(other.transform);
		
	}
}
