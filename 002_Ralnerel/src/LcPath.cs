using UnityEngine;

/// <summary>
/// A path laid out in the scene as a list of node transforms. Its forms are handed to iTween as
/// the "path" value, so an object moves through the nodes in order.
/// </summary>
public class LcPath : MonoBehaviour
{
	public Transform[] forms;
}
