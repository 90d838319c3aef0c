/*
 * Rocks the object's rotation back and forth on the selected Euler axes, between -value_Rotation
 * and +value_Rotation degrees. ActionStart records the starting angles and restarts the TimeCheck
 * coroutine, which waits delayTime and then launches ActionPlay. ActionPlay sets the swing flags,
 * and Update advances the swing every frame. When bLoop is false, ActionPlay restores the recorded
 * angles after playTime; ActionStop restores them and halts the swing at any time. The swing state
 * is held in bZoomIn/bZoomOut and the shared temp_RotationValue.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Effect_ShakeSmooth : MonoBehaviour {
	public float speed_rotation = 1;
	public bool bLoop = true; //false면 Stop될 때 까지 한번만 진행한다.
	public float playTime;//bLoop가 false일 때 진행하는 시간
	
	public float value_Rotation = 15;//Rotate시킬 값
	public bool rotation_X;//Rotate시킬 축
	public bool rotation_Y;
	public bool rotation_Z = true;
	
	/// <summary>
	/// The current swing angle in degrees. After it is written to each selected axis it is read
	/// back, so it stays in Unity's 0–360 Euler range, where values above 180 stand for negative
	/// tilts. It is not reset between runs.
	/// </summary>
	float temp_RotationValue;
	
	Transform myTransform;
	
	/// <summary>
	/// Swing direction: bZoomIn raises the angle and bZoomOut lowers it. When both are false,
	/// nothing moves.
	/// </summary>
	bool bZoomIn = true, bZoomOut;
	
	/// <summary>
	/// The angles ActionStart captures for each selected axis; they are written back when the
	/// effect ends.
	/// </summary>
	float vec_InitValueX;
	float vec_InitValueY;
	float vec_InitValueZ;
	
	//----- REQUIRED OPTION
	public float delayTime;
	
	bool bActionStart;
	
	public void Start()
	{
		// Start leaves the component idle, whatever the field initializers say, so nothing moves
		// until ActionStart is called. ActionStart relies on the myTransform cached here.
		myTransform = gameObject.transform;
		
		bActionStart = false;
		bZoomIn = false;
		bZoomOut = false;
	}
	
	public IEnumerator TimeCheck()
	{
		while (true)
		{
			if (bActionStart)
			{
				yield return new WaitForSeconds(delayTime);
				// The flag is checked again after the wait, so an ActionStop during delayTime
				// cancels the launch. Clearing it afterwards stops one ActionStart from launching
				// ActionPlay more than once.
				if (bActionStart)
					StartCoroutine(ActionPlay());
				bActionStart = false;
			}

			yield return null;
		}
	}
	
	public void Update()
	{
		if (bZoomIn)
		{
			// Values in (180, 360) are negative tilts. The angle climbs toward 360, the read-back
			// wraps it to about 0, and the else branch then carries it up to value_Rotation. Each
			// frame adds deltaTime * speed_rotation * 10, which is 10 degrees per second at speed
			// 1. Example with value 15: from 345 it passes 360, reaches 15 and switches to zoom
			// out.
			if (temp_RotationValue > 180 && temp_RotationValue < 360)
			{
				if (temp_RotationValue < 360)
					temp_RotationValue += Time.deltaTime * speed_rotation * 10;
			}
			else
			{
				if (temp_RotationValue <= value_Rotation)
					temp_RotationValue += Time.deltaTime * speed_rotation * 10;
				else
				{
					temp_RotationValue = value_Rotation;
					bZoomIn = false;
					bZoomOut = true;
				}
			}
			
			// There is only one shared angle, so with several axes selected, each axis receives
			// the value read back from the axis before it.
			if (rotation_X)
			{
				myTransform.rotation = Quaternion.Euler(new Vector3(temp_RotationValue, myTransform.rotation.eulerAngles.y, myTransform.rotation.eulerAngles.z));
				temp_RotationValue = myTransform.rotation.eulerAngles.x;
			}
			if (rotation_Y)
			{
				myTransform.rotation = Quaternion.Euler(new Vector3(myTransform.rotation.eulerAngles.x, temp_RotationValue, myTransform.rotation.eulerAngles.z));
				temp_RotationValue = myTransform.rotation.eulerAngles.y;
			}
			if (rotation_Z)
			{
				myTransform.rotation = Quaternion.Euler(new Vector3(myTransform.rotation.eulerAngles.x, myTransform.rotation.eulerAngles.y, temp_RotationValue));
				temp_RotationValue = myTransform.rotation.eulerAngles.z;
			}
		}
		
		if (bZoomOut)
		{
			// From positive values the angle falls through 0, and the read-back turns a small
			// negative value into just under 360. This branch then lowers it to 360 -
			// value_Rotation (345 for a value of 15) before switching back to zoom in.
			if (temp_RotationValue > 180 && temp_RotationValue < 360)
			{
				if (temp_RotationValue > 360 - value_Rotation)
					temp_RotationValue -= Time.deltaTime * speed_rotation * 10;
				else
				{
					temp_RotationValue = 360 - value_Rotation;
					bZoomIn = true;
					bZoomOut = false;
				}
			}
			else if (temp_RotationValue < 0)
			{
				if (temp_RotationValue > 360 - value_Rotation)
					temp_RotationValue -= Time.deltaTime * speed_rotation * 10;
				else
				{
					temp_RotationValue = -value_Rotation;
					bZoomIn = true;
					bZoomOut = false;
				}
			}
			else if (temp_RotationValue >= 0)
				temp_RotationValue -= Time.deltaTime * speed_rotation * 10;
			
			if (rotation_X)
			{
				myTransform.rotation = Quaternion.Euler(new Vector3(temp_RotationValue, myTransform.rotation.eulerAngles.y, myTransform.rotation.eulerAngles.z));
				temp_RotationValue = myTransform.rotation.eulerAngles.x;
			}
			if (rotation_Y)
			{
				myTransform.rotation = Quaternion.Euler(new Vector3(myTransform.rotation.eulerAngles.x, temp_RotationValue, myTransform.rotation.eulerAngles.z));
				temp_RotationValue = myTransform.rotation.eulerAngles.y;
			}
			if (rotation_Z)
			{
				myTransform.rotation = Quaternion.Euler(new Vector3(myTransform.rotation.eulerAngles.x, myTransform.rotation.eulerAngles.y, temp_RotationValue));
				temp_RotationValue = myTransform.rotation.eulerAngles.z;
			}
		}
	}

	public void ActionStart()
	{
		bActionStart = true;

        // Stopping by name before starting by name restarts the polling loop, so repeated calls
        // don't stack several TimeCheck loops.
        StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");

		// These angles are taken at the moment of the call, before the delay, and they become the
		// rest pose that gets restored later.
		if (rotation_X) vec_InitValueX = myTransform.rotation.eulerAngles.x;
		if (rotation_Y) vec_InitValueY = myTransform.rotation.eulerAngles.y;
		if (rotation_Z) vec_InitValueZ = myTransform.rotation.eulerAngles.z;
	}
	
	public IEnumerator ActionPlay()
	{
		bZoomIn = true;
		bZoomOut = false;

		// With bLoop true the coroutine ends here, and the swing runs until ActionStop.
		if (!bLoop)
		{
			yield return new WaitForSeconds(playTime);
			
			// Each selected axis is restored on its own: a copy of the rotation's Euler angles is
			// edited and assigned back.
			if (rotation_X)
			{
				float temp_MinScale = vec_InitValueX;
				Quaternion temp_angle = myTransform.rotation;
				Vector3 temp_euler = temp_angle.eulerAngles;
				temp_euler.x = temp_MinScale;
				temp_angle.eulerAngles = temp_euler;
				myTransform.rotation = temp_angle;
			}
			if (rotation_Y)
			{
				float temp_MinScale = vec_InitValueY;
				Quaternion temp_angle = myTransform.rotation;
				Vector3 temp_euler = temp_angle.eulerAngles;
				temp_euler.y = temp_MinScale;
				temp_angle.eulerAngles = temp_euler;
				myTransform.rotation = temp_angle;
			}
			if (rotation_Z)
			{
				float temp_MinScale = vec_InitValueZ;
				Quaternion temp_angle = myTransform.rotation;
				Vector3 temp_euler = temp_angle.eulerAngles;
				temp_euler.z = temp_MinScale;
				temp_angle.eulerAngles = temp_euler;
				myTransform.rotation = temp_angle;
			}

			bZoomIn = false;
			bZoomOut = false;
		}
	}

	public void ActionStop()
	{
		// Clearing the flag also cancels an ActionPlay that is still waiting in TimeCheck's delay.
		bActionStart = false;
		
		if (rotation_X)
		{
			float temp_MinScale = vec_InitValueX;
			Quaternion temp_angle = myTransform.rotation;
			Vector3 temp_euler = temp_angle.eulerAngles;
			temp_euler.x = temp_MinScale;
			temp_angle.eulerAngles = temp_euler;
			myTransform.rotation = temp_angle;
		}
		if (rotation_Y)
		{
			float temp_MinScale = vec_InitValueY;
			Quaternion temp_angle = myTransform.rotation;
			Vector3 temp_euler = temp_angle.eulerAngles;
			temp_euler.y = temp_MinScale;
			temp_angle.eulerAngles = temp_euler;
			myTransform.rotation = temp_angle;
		}
		if (rotation_Z)
		{
			float temp_MinScale = vec_InitValueZ;
			Quaternion temp_angle = myTransform.rotation;
			Vector3 temp_euler = temp_angle.eulerAngles;
			temp_euler.z = temp_MinScale;
			temp_angle.eulerAngles = temp_euler;
			myTransform.rotation = temp_angle;
		}
		
		bZoomIn = false;
		bZoomOut = false;
	}

}
