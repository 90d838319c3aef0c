using UnityEngine;

/// <summary>
/// Scene setting on the object "_letterConfig": the episode whose letter data the scene uses.
/// </summary>
[System.Serializable]
public class letterConfig : MonoBehaviour {
	public string episodeName;
}
