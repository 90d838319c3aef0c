/*
 * Holds inspector-set data only: PathArrayClass wraps an array so nested path lists serialize, and
 * Start and Update do nothing.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class PathArrayClass{
	public GameObject[] pathObject;
}

[System.Serializable]
public class CharactorController_e109W2G2 : MonoBehaviour
{
	public PathArrayClass[] pathIn;
	public PathArrayClass[] pathOut;

	public GameObject[] charator;

	public virtual void Start()
	{}

	public virtual void Update()
	{}
}
