/*
 * Shakes up to three random apples that are still on the tree. Each of three rounds first checks
 * whether any apple's `GetBool` is still true, and stops if none is. Otherwise it draws indices
 * until it finds such an apple, then sends it `PlayShake`. The same apple can be picked in more
 * than one round.
 */
using UnityEngine;

[System.Serializable]
public class e201w3g3_Shaker : MonoBehaviour {
	
	public GameObject[] shakeObject;
	public e201w3g3_Applebool shake;
	
	public float speed = 0.50f;
	public float rotation;
	public float delayTime = 1.0f;
	public int shakeCount = 10;
	public string shakeRotationAxis = "z";
	
	private bool bStartAction = true;
	private bool bEndAction = false;
	private bool bShaking = false;
	
	int count;
	
	public int[] rand;
	
	public int random;
	public int random2;
	public int random3;
	
	private e201w3g3_InputManager Manager;
	
	public bool startCheck;
	public bool shakeCheck;
	
	public int timecount;
	public Vector3 originPos;
	
	/* @
	발화자 : e201w3g3_InputManager.cs
	- public virtual void ActionStart()
	*/
	public virtual void ActionStart()
	{
		// Stores the call time truncated to whole seconds.
		timecount = (int)Time.time;
		for(int i = 0; i < 3; i++)
		{
			startCheck = false;
			bool flag = true;
			Debug.Log("i : " + i);
			// Draws keep going until an apple with GetBool still true turns up; when no such
			// apple remains, nothing more is shaken.
			if(!System.Array.Exists(shakeObject, o => o.GetComponent<e201w3g3_Applebool>().GetBool()))
				return;
			while(flag)
			{
				// Integer `Random.Range` excludes its upper bound, so every index in `shakeObject`
				// can be drawn.
				random = Random.Range(0, shakeObject.Length);
				if(shakeObject[random].GetComponent<e201w3g3_Applebool>().GetBool())
				{
					Debug.Log("shake success");
					originPos = shakeObject[random].transform.position;
					shakeObject[random].SendMessage("PlayShake", SendMessageOptions.DontRequireReceiver);
					flag = false;
				}
			}
		}
	}
}
