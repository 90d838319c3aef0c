using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// A guest's table: holds the food its guest asks for, whether it is free, the guest sitting at it
/// and the carrier of the food served on it. QuestionManager books it for a guest, the guest's
/// actions name the food, and GameController serves onto it.
/// </summary>
[System.Serializable]
public class Table_e109W2G2 : MonoBehaviour
{
	/// <summary>
	/// "none" while no request is open; a served food sets it back to "none".
	/// </summary>
	string myFood = "none";
	bool isBlankTable = true;
	bool isFoodOnTable;

	GameObject myCharacter;
	Transform myFoodParentObject;

	public virtual void SetMyFood(string s)
	{
		myFood = s;
	}

	public virtual string GetMyFood()
	{
		return myFood;
	}

	public virtual void SetisBlankTable(bool b)
	{
		isBlankTable = b;
	}

	public virtual bool GetisBlankTable()
	{
		return isBlankTable;
	}

	public virtual void SetMyCharacter(GameObject go)
	{
		myCharacter = go;
	}

	/// <summary>
	/// Tells the booked guest which table is theirs (MoveIn and AddFoodName read it).
	/// </summary>
	public virtual void SetConnectionCharacter()
	{
		((Charactor_e109W2G2)myCharacter.GetComponent(typeof(Charactor_e109W2G2))).myTable = gameObject;
	}

	public virtual void SetMyFoodParentObject(Transform t)
	{
		myFoodParentObject = t;
	}

	public virtual void SetFoodOnTable(bool b)
	{
		isFoodOnTable = b;
	}

	/// <summary>
	/// The served food reaches the guest: the guest eats.
	/// </summary>
	public virtual void EatingAnimation()
	{
		myCharacter.SendMessage("EatingAnimation");
	}

	/// <summary>
	/// The guest leaves (JumpOut): the table is free again and the served food goes with its carrier.
	/// </summary>
	public virtual void ReSet()
	{
		if(isFoodOnTable && myFoodParentObject != null)
			Destroy(myFoodParentObject.gameObject);

		myFood = "none";
		isBlankTable = true;
		isFoodOnTable = false;
		myCharacter = null;
		myFoodParentObject = null;
	}
}
