using System;
using UnityEngine;

/// <summary>
/// The ep203c2 camera. ep203C2_CamActionController sends SetCamMode(true) near a crossroad (or after
/// the boots click): the camera then turns each frame to keep baseCharacter in view. SetCamMode(false)
/// holds the rotation it has.
/// </summary>
[Serializable]
public class ep203C2_CamModeController : MonoBehaviour
{
	public GameObject baseCharacter;
	
	private bool isRotateCam = false;
	
	public virtual void SetCamMode(bool rotate)
	{
		isRotateCam = rotate;
	}
	
	public virtual void LateUpdate()
	{
		if (isRotateCam)
		{
			transform.LookAt(baseCharacter.transform);
		}
	}
}
