using UnityEngine;

/// <summary>
/// Manager of a mini-game, found by its game items through the tag "MiniGameMgr". It receives
/// their results: each success is counted, and when totalSuccessCount successes are reached the
/// mini-game ends with endActionItem; each failure is counted and plays failActionItem.
/// </summary>
[System.Serializable]
public class CbMiniGameMgr : MonoBehaviour
{
	/// <summary>
	/// Successes (finished game items) that end the mini-game.
	/// </summary>
	public int totalSuccessCount = 1;

	public GameObject endActionItem;
	public GameObject failActionItem;

	public int countSuccess;
	public int countFail;

	public virtual void SuccessMiniGameItem()
	{
		countSuccess++;
		Debug.Log("MiniGameMgr Success " + countSuccess + "/" + totalSuccessCount);

		if(countSuccess == totalSuccessCount && endActionItem != null)
			endActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void FailMiniGameItem()
	{
		countFail++;
		Debug.Log("MiniGameMgr Fail " + countFail);

		if(failActionItem != null)
			failActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
}
