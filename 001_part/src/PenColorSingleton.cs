using UnityEngine;

/// <summary>
/// The pen colour shared by the painting games: blue, green, red and yellow in turn, as the
/// troll game's pens. ChangeColor moves to the next and wraps after yellow.
/// </summary>
[System.Serializable]
public class PenColorSingleton {
	[System.NonSerialized]
	private static PenColorSingleton instance;
	
	private Color[] penColorType;
	private int penColorID;
	
	private PenColorSingleton (){
		penColorType = new Color[4];
		penColorType[0] = Color.blue;
		penColorType[1] = Color.green;
		penColorType[2] = Color.red;
		penColorType[3] = Color.yellow;
		penColorID = 0;
	}

	public static PenColorSingleton GetInstance (){
		if (instance==null){
			instance = new PenColorSingleton();
		}
		return instance;
	}

	public virtual void ChangeColor (){
		penColorID = (penColorID + 1) % penColorType.Length;
	}

	public virtual Color GetColor (){
		return penColorType[penColorID];
	}
}
