/*
 * Blinks dotMesh on and off every 0.25 seconds: SetDisable and SetEnable schedule each other
 * through Invoke, and isPlay stops StartFlicker from starting a second chain.
 */
using UnityEngine;

public class DotLineObject_242C3 : MonoBehaviour {

	public GameObject dotMesh;
	
	private bool isPlay;
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void StartFlicker(){
		if( !isPlay ){
			Invoke("SetDisable", 0);
			isPlay = true;
		}
	}
	
	public void StopFlicker(){
		bool isTrue = true;
		if( isPlay == isTrue ){
			// Either call may be pending, depending on the current phase, so both are cancelled
			// before the mesh is forced visible.
			if( IsInvoking("SetDisable") ) CancelInvoke("SetDisable");
			if( IsInvoking("SetEnable") ) CancelInvoke("SetEnable");
		
			dotMesh.gameObject.SetActive(true);
			isPlay = false;
		}
	}
	
	public void SetEnable(){
		dotMesh.gameObject.SetActive(true);
		Invoke("SetDisable", 0.25f);
	} 
	
	public void SetDisable(){
		dotMesh.gameObject.SetActive(false);
		Invoke("SetEnable", 0.25f);
	} 
	
	public bool GetIsPlayBoolean(){
		return isPlay;
	}
}
