using UnityEngine;

/// <summary>
/// The sandwich that is asked for in 223C1: an order built the same way as the ice cream's
/// (IceCream_223C1), with its own name for taking the order off the board.
/// </summary>
[System.Serializable]
public class Sandwich_223C1 : IceCream_223C1
{
	public virtual void ReSetDemoSandwith ()
	{
		ReSetDemoIceCream();
	}
}
