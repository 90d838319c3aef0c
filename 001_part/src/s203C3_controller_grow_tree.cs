/*
 * Runs a timed light-spawning round. ActionStart restarts the TimeCheck coroutine, which calls
 * AnimationStart about once a second to send "Create" to one of prefab_lights. SetSuccess records
 * each result and frees a light slot. Guide mode spawns one scripted light at a time until
 * guideCount successes; after that, several random lights may be out at once. Successes move
 * through the successStepCount thresholds, and each one reached fires its successActionItem; after
 * the last step, bGameEnd makes TimeCheck send the end messages and stop.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class s203C3_controller_grow_tree : MonoBehaviour {

	public GameObject[] prefab_lights;

	public bool bGuide = true;
	public int guideCount = 1;
	/// <summary>
	/// Read at successCount while in guide mode, so it needs at least guideCount entries.
	/// </summary>
	public int[] guideFellDownIndex;

	public int successTotalCount = 10;
	/// <summary>
	/// Per-step thresholds that are changed at runtime: when a step is reached its count is added
	/// to the next one. So {3, 2} fires step 0 at 3 successes and step 1 at 5.
	/// </summary>
	public int[] successStepCount;
	public GameObject[] successActionItem;
	public GameObject startActionItem;
	public GameObject endActionItem;

	public string itemScriptName;

	bool bActionStart = true;
	bool bGameEnd;
	/// <summary>
	/// Number of lights out now: AnimationStart raises it and SetSuccess lowers it.
	/// </summary>
	int curLightCount;
	int successCount;
	int curIndex;


	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}
	public virtual void ActionStart ()
	{
		// Stopping first means repeated ActionStart calls leave only one TimeCheck loop running.
		StopCoroutine ("TimeCheck");
		StartCoroutine ("TimeCheck");
	}
	/// <summary>
	/// Runs until the game ends, calling AnimationStart once a second. While bActionStart is false
	/// (an ActionStart came during the wait) it waits a frame at a time instead of spinning.
	/// </summary>
	public virtual IEnumerator TimeCheck ()
	{
		while (true) {


			// End branch: notify endActionItem and every light, then leave the loop.
			if (bGameEnd) {
				
				endActionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);

				for (int i = 0; i < prefab_lights.Length; i++)
					prefab_lights [i].SendMessage ("GameEnd", SendMessageOptions.DontRequireReceiver);
					
					bGameEnd = false;

				bActionStart = false;

				StopCoroutine ("TimeCheck");
				break;
			}


			if (bActionStart) {
				bActionStart = false;
				AnimationStart ();

				yield return new WaitForSeconds (1f);

				bActionStart = true;
			}
			else yield return null;
			
		}
	}

	public virtual void AnimationStart ()
	{
		if (bGameEnd)
			return;

		int num = 0;

		if (bGuide) {

			// Guide mode allows only one light at a time.
			if (curLightCount > 0)
				return;

			num = guideFellDownIndex [successCount];

			curLightCount++;

		} else {

			// The integer Random.Range excludes its upper bound, so the cap is 2 to 4 and is
			// rolled again on every call.
			if (curLightCount >= Random.Range (2, 5))
				return;

			// Picks random indices until it finds a light whose component, named by
			// itemScriptName, is not already animating.
			while (true) {

				num = Random.Range (0, prefab_lights.Length);

				s203C3_creator_sunlight tempLight = (s203C3_creator_sunlight)prefab_lights [num].GetComponent (itemScriptName);
				
				if (!tempLight.bAnimationStart) {
					break;
				}
			}

			curLightCount++;
		}


		prefab_lights [num].SendMessage ("Create", SendMessageOptions.DontRequireReceiver);
	}
	public virtual void SetSuccess (bool bSuccess)
	{
		if (bGameEnd)
			return;

		if (bGuide) {

			if (bSuccess) {
				successCount++;

				if (successCount >= guideCount)
					bGuide = false;
			}

			// In guide mode the slot is freed on failure as well as on success.
			curLightCount--;

		} else {

			if (bSuccess)
				successCount++;

			if (!bGameEnd)
				curLightCount--;
		}
			

		// The curIndex bound stops the check once every step has fired.
		if (bSuccess && curIndex < successStepCount.Length && successCount >= successStepCount [curIndex]) {
			
			successActionItem [curIndex].SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);


			if (curIndex < successStepCount.Length - 1)
				successStepCount [curIndex + 1] += successStepCount [curIndex];


			curIndex++;
	
			// TimeCheck sees this flag on its next pass and runs the end sequence.
			if (curIndex >= successStepCount.Length)
				bGameEnd = true;

		}
	}
	public virtual void TimerStop ()
	{
	}

	public virtual void TimerStart ()
	{
	}

}
