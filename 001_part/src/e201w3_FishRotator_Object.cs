using UnityEngine;

/// <summary>
/// The ring that carries the fish around Tico: Play_RotateFish starts it turning about y at
/// fastSpeed, so its points swing round quickly to meet the fish; Set_Normal_Speed slows it to
/// normalSpeed once the fish has joined (e201w3_InputManager).
/// </summary>
[System.Serializable]
public class e201w3_FishRotator_Object : MonoBehaviour {
	public float fastSpeed = 180.0f;
	public float normalSpeed = 30.0f;

	float speed;
	bool isRotate = false;

	// Update is called once per frame
	public virtual void Update () {
		if(!isRotate)
			return;

		transform.Rotate(0, speed * Time.deltaTime, 0);
	}

	public virtual void Play_RotateFish()
	{
		speed = fastSpeed;
		isRotate = true;
	}

	public virtual void Set_Normal_Speed()
	{
		speed = normalSpeed;
	}
}
