/*
 * A board that tweens back to its stored local base position and blocks touches while moving. It
 * also records whether it holds the correct answer, shows one alphabet child by index and forwards
 * scale-animation on or off to scaleLoop.
 */
using UnityEngine;

[System.Serializable]
public class AzzleBox_lv1_Review_4th_C3 : MonoBehaviour {
	
	public 	GameObject scaleLoop;
	
	public 	float 		moveSpeed;
	/// <summary>
	/// Used as a local position, because the tween sets islocal and ReSet assigns localPosition.
	/// </summary>
	public 	Vector3		baseVector3; // 돌아 갈 시 원래 위치
	
	public 	Transform[]	alphabet; // Alphabet_Templet.cs 참고
	
	public 	bool		isCorrectAnswer;
	
	public void Start() {
	}
	
	public void Update() {
	}
	
	
	public void GotoBasePosition() {
		
		GotoTargetPosition(baseVector3);
		
	}
	
	public void GotoTargetPosition(Vector3 v) {
		
		// 오른쪽으로 돌아 간 뒤, 다른 판의 터치 방지
		SetCollider(false);
		
		// The oncomplete target is this object, so CompleteGotoPosition turns the collider back on
		// only once the tween finishes.
		iTween.MoveTo(gameObject, iTween.Hash("position", v, "time", moveSpeed, "islocal", true, "easeType", iTween.EaseType.linear,
																						"oncomplete", "CompleteGotoPosition", "oncompletetarget", gameObject));
		
	}
	
	public void CompleteGotoPosition() {

		SetCollider(true);
	}
	
	
	
	
	
	public void ReSet() {
		isCorrectAnswer = false;
		gameObject.SetActive(true);
		transform.localPosition = baseVector3;
		ReSetAlphabet();
	}
	
	
	
	public void SetCollider(bool b) {
		
		// Only the first collider type found, checked as sphere, then box, then mesh, is toggled.
		// With none of these types, nothing changes.
		if(gameObject.GetComponent(typeof(SphereCollider))) {
			
			((SphereCollider)gameObject.GetComponent(typeof(SphereCollider))).enabled = b;
			
		} else if(gameObject.GetComponent(typeof(BoxCollider))) {
			
			((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = b;
			
		} else if(gameObject.GetComponent(typeof(MeshCollider))) {
			
			((MeshCollider)gameObject.GetComponent(typeof(MeshCollider))).enabled = b;
			
		}
		
	}
	
	
	
	public void SetIsCorrectAnswer(bool b) {
		isCorrectAnswer = b;
	}
	
	public bool GetIsCorrectAnswer() {
		return isCorrectAnswer;
	}
	
	public void ShowAlphabet(int i) {
		// i indexes alphabet directly, so it must be below alphabet.Length.
		alphabet[i].gameObject.SetActive(true);
	}
	
	public void ActionScaleAnimation(bool b) {
		// Relies on scaleLoop having PlayAction and StopAction receivers.
		if(b)	scaleLoop.SendMessage("PlayAction");
		
		else 	scaleLoop.SendMessage("StopAction");
	}
	
	public void ReSetAlphabet() {
		
		foreach(Transform alphaObject in alphabet) {
			if(alphaObject.gameObject.activeSelf)	alphaObject.gameObject.SetActive(false);
		} 
		
	}

	
	
	
	
	public void Main() {
	}
}
