using UnityEngine;

/// <summary>
/// One row of a two-level table of objects set in the inspector (for example the dialogs of each
/// quiz step).
/// </summary>
[System.Serializable]
public class SecondStepArray
{
	public GameObject[] Obj;
}
