using UnityEngine;

[System.Serializable]
public class s208C1_shell_Outline : MonoBehaviour {
	//赤か青かの設定をするだけ
	public string myColor;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	//この個体の色を伝える
	public virtual string Get_Color () {
		// The manager compares this to the shell's colour as an exact string, such as "red" or
		// "blue".
		return myColor.ToString ();
	}
}
