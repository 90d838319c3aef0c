/*
 * Each SetSuccessStep call reveals a randomly chosen, not yet picked success item at the item
 * transform for the given index. selectedIndexArr records the picks so no item appears twice. The
 * end action fires once three items below index 3 and the item at index 3 have all appeared.
 */
using UnityEngine;

[System.Serializable]
public class s104C2_controller_iceberg_break : MonoBehaviour {

	public	GameObject[]	successActionItem;
	public	GameObject	startActionItem;
	public	GameObject	endActionItem;
	public	GameObject	touchActionItem;
	public	Transform[]	itemTransform;
	public	Transform[]	uiTransform;			// 컴퓨터에 나타날 UI

	bool	bGameEnd;
	int	keyFindCount;
	int	totalFindCount;
	bool	bFindBox;

	int[]	selectedIndexArr;

	public void Start()
	{
		selectedIndexArr = new int[successActionItem.Length];
		for ( var i = 0; i < selectedIndexArr.Length; i++ )
		{
			// -1 marks an empty slot, since real picks are 0 or higher and must not match in
			// CheckSelectedIndex.
			selectedIndexArr[i] = -1;
		}
		startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
	}

	public void Update()
	{
	}

	public void SetSuccessStep(int	index)
	{
		if ( bGameEnd ) return;

		var randomIndex = 0;

		while ( true )
		{
			randomIndex = Random.Range( 0, successActionItem.Length );
			if ( CheckSelectedIndex( randomIndex ) == false )
			{
				break;
			}
		}

		selectedIndexArr[totalFindCount] = randomIndex;
		totalFindCount ++;

		successActionItem[randomIndex].SendMessage("SetTransform", itemTransform[index], SendMessageOptions.DontRequireReceiver );
		successActionItem[randomIndex].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver );

		// Indices 0 to 2 count toward the three needed and index 3 sets the box flag; higher
		// indices count for neither.
		if ( randomIndex < 3 )
			keyFindCount++;
		else if ( randomIndex == 3 )
			bFindBox = true;

		if ( keyFindCount >= 3 && bFindBox == true )
		{
			bGameEnd = true;
			endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
		}
	}

	public void TouchEvent()
	{
		touchActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
	}

	public bool CheckSelectedIndex(int	index )
	{
		for ( var i=0; i < selectedIndexArr.Length; i++ )
		{
			if ( index == selectedIndexArr[i] ) return true;
		}
		return false;
	}
}
