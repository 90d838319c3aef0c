using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// A drop point beside a table: a food released near it is served to table[tableNumber].
/// </summary>
[System.Serializable]
public class TablePoint_e109W2G2 : MonoBehaviour
{
	public int tableNumber;

	public virtual int GetTableNumber()
	{
		return tableNumber;
	}
}
