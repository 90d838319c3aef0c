/*
 * Shows one pie chosen by a stored integer, then deletes the key so the choice is used once; with
 * no key, pie 0 is shown.
 */
using UnityEngine;

[System.Serializable]
public class SetPie_e109W1G3 : MonoBehaviour {

	public GameObject[] pie;
	
	public SetPie_e109W1G3 () {}
	
	public virtual void Start () {
		int i = 0;
		if(PlayerPrefs.HasKey("MakePie_e109W1G2")){
			i = PlayerPrefs.GetInt("MakePie_e109W1G2");
			PlayerPrefs.DeleteKey("MakePie_e109W1G2");
		}
		pie[i].SetActive(true);
	}
	
	public virtual void Update () {}
}
