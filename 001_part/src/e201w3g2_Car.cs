/*
 * Controls one car in a tap-to-start game. A click is accepted only while the manager's touch flag
 * is on and this car is neither complete nor already moving. Then it disables touch on the
 * manager, cancels any shake and levels the car, and sends `StartCar` with `myNumber`.
 * `Play_Shake` wobbles the car around z and keeps `onShake` set until the last tween calls
 * `Complete_Shake`. Once the car has travelled to z ≤ 925, it marks itself complete and
 * deactivates.
 */
using UnityEngine;

[System.Serializable]
public class e201w3g2_Car : MonoBehaviour {
	
	bool onComplect;
	bool onMove;
	public int myNumber;
	
	bool onShake;
	
	public GameObject GameManager;
	
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Reaching z 925 or below is the arrival condition; the car is marked complete before it
		// is disabled.
		if(gameObject.transform.position.z <= 925)
		{
			Set_OnComplect();
			gameObject.SetActive(false);
			
		}
	}
	
	public virtual void Set_OnComplect() => onComplect = true;
	
	public virtual bool Get_OnComplect() => onComplect;
	
	public virtual void Set_OnMove() => onMove = true;
	
	public virtual bool Get_OnMove() => onMove;
	
	public virtual void Set_OnShake() => onShake = true;
	
	public virtual bool Get_OnShake() => onShake;
	
	public virtual void Play_Shake()
	{
		onShake = true;	
		
		iTween.RotateTo(gameObject, iTween.Hash("z", 2.5, "time", 0.15f, "delay", 0));
		// Each tween's delay equals the previous tween's delay plus its time (0, 0.15, 0.45, 0.75,
		// 1.05, 1.2), so the wobble plays in sequence and ends at 1.35 s.
		iTween.RotateTo(gameObject, iTween.Hash("z", -2.5, "time", 0.30f, "delay", 0.15f));
		iTween.RotateTo(gameObject, iTween.Hash("z", 2.5, "time", 0.30f, "delay", 0.45f));
		iTween.RotateTo(gameObject, iTween.Hash("z", -2.5, "time", 0.30f, "delay", 0.75f));
		iTween.RotateTo(gameObject, iTween.Hash("z", 2.5, "time", 0.30f, "delay", 1.05f));
		// The final tween returns z to 0 and, on completion, calls `Complete_Shake` on this car so
		// the manager can pick it for shaking again.
		iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.15f, "delay", 1.2f, "oncomplete", "Complete_Shake","oncompletetarget",gameObject));
		
		
	}
	
	public virtual void Complete_Shake() => onShake = false;
	
	public virtual void OnMouseDown()
	{
		if(Time.timeScale == 0)
		return;
		
		if( GameManager.GetComponent<e201w3g2_GameManager>().Get_Touch()  && !onComplect && !onMove)
		{
			GameManager.SendMessage("Set_Touch_Disable");
			// Stops any running shake tweens before zeroing z, so they cannot tilt the car after
			// it starts.
			iTween.Stop(gameObject);
			var currentRotation = gameObject.transform.eulerAngles;
			currentRotation.z = 0;
			gameObject.transform.eulerAngles = currentRotation;
			
			// `myNumber` must match this car's index in the manager's `car_Object` and effect
			// arrays.
			GameManager.SendMessage("StartCar", myNumber);
		}
		
	}
}
