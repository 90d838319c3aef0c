/*
 * On start, activates one randomly chosen entry of the gameType array.
 */
using UnityEngine;

[System.Serializable]
public class RandomGameTypeMgr_s105c1 : MonoBehaviour {

	int	rand;

	public	GameObject[]	gameType;
	public	void	Start()
	{
		rand = Random.Range(0, gameType.Length);
		gameType[rand].SetActive(true);
	}
}
