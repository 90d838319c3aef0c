using UnityEngine;

/// <summary>
/// The basket of the blueberry game. Each harvested berry goes in and is counted on CountManager;
/// the tree's round is cleared once the number StartBlueBerryGame set for it is in, and until then
/// touch is opened again for the next berry.
/// </summary>
public class EP213_C1_Game02_Basket : MonoBehaviour {

	public GameObject GameManager;			// EP213_C1_Game02_GameManager
	public GameObject CountManager;			// EP213_C1_Game02_CountManager
	private int nCount;						// berries in the basket, over all trees
	private int nGoalCount;					// nCount that clears the current tree

	public void StartBlueBerryGame(int nBerryCount)
	{
		nGoalCount = nCount + nBerryCount;
	}

	public void HarvestBerry(GameObject Berry)
	{
		// The tree skips an inactive berry from now on.
		Berry.SetActive(false);
		nCount++;
		// CountNumber is 1-based: the n-th berry in the basket flips the n-th count.
		CountManager.SendMessage("CountNumber", nCount.ToString());
		GameManager.SendMessage(nCount < nGoalCount ? "SetTouchAble" : "ClearBlueBerryGame");
	}
}
