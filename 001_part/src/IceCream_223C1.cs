using UnityEngine;

/// <summary>
/// The ice cream that is asked for in 223C1. CreateQuestion(count) picks count items at random (the
/// numbers of demoItem, the same numbers as Item_223C1.number) and shows them as the order at
/// demoPoint; step k of the build must be item GetGoodQuestion(k), and it lands at stackPoint[k]
/// (one more point than the longest order, for the top).
/// </summary>
[System.Serializable]
public class IceCream_223C1 : MonoBehaviour
{
	public GameObject[] demoItem;
	public Transform[] demoPoint;
	public Transform[] stackPoint;
	
	private int[] question = new int[0];
	private GameObject[] demo = new GameObject[0];
	
	public virtual void CreateQuestion (int count)
	{
		ReSetDemoIceCream();
		question = new int[count];
		demo = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			question[i] = Random.Range(0, demoItem.Length);
			demo[i] = Instantiate(demoItem[question[i]], demoPoint[i].position, demoPoint[i].rotation);
			demo[i].transform.parent = demoPoint[i];
			demo[i].SetActive(true);
		}
	}
	
	public virtual int GetGoodQuestion (int step)
	{
		return question[step];
	}
	
	public virtual Vector3 GetPosition (int step)
	{
		return stackPoint[step].position;
	}
	
	/// <summary>
	/// Takes the order off the board.
	/// </summary>
	public virtual void ReSetDemoIceCream ()
	{
		foreach (GameObject o in demo)
		{
			if (o != null)
				Destroy(o);
		}
		demo = new GameObject[0];
	}
}
