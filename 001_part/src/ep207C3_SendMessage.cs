/*
 * Waits delayTime seconds, then sends string_Message to each obj_Targets entry whose count in
 * hitCount is even, zero included; obj_Targets must be at least as long as hitCount.
 */
using UnityEngine;
using System.Collections;

public class ep207C3_SendMessage : MonoBehaviour {

	int[] playState;
	public GameObject[] obj_Targets;
	public string string_Message;

	public float delayTime;

	// Use this for initialization
	void Start () {
		playState = new int[4];
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	IEnumerator ActionStart(int[] hitCount)
	{
		yield return new WaitForSeconds(delayTime);
		
		for(int i=0; i<hitCount.Length; i++)
		{
			if((hitCount[i]%2) == 0)
			{
				obj_Targets[i].SendMessage(string_Message,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
