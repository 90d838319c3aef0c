/*
 * Rebuilds a finished cake from the ids that s208_C2_GameManager.Create_Cake stored in
 * PlayerPrefs. It activates the shape and one group each of cream, syrup and fruit pieces, and
 * does so in Start when isAutoLoad is set.
 */
using UnityEngine;

public class s208_C2_Load_Cake : MonoBehaviour {
	public bool isAutoLoad;
	public GameObject[] cake_Shape;
	
	public GameObject[] cake_Cream01;
	public GameObject[] cake_Cream02;
	public GameObject[] cake_Cream03;
	
	public GameObject[] cake_Syrup01;
	public GameObject[] cake_Syrup02;
	public GameObject[] cake_Syrup03;
	
	public GameObject[] cake_Fruit01;
	public GameObject[] cake_Fruit02;
	public GameObject[] cake_Fruit03;
		
	public virtual void Start () {
		if (isAutoLoad) LoadCake ();
	}
	
	public virtual void Update () {
		
	}

	/// <summary>
	/// For each layer a missing key falls back to index 0, meaning the first shape or the first
	/// group. The shape value is used directly as an array index, so it must be within cake_Shape.
	/// </summary>
	public virtual void LoadCake(){
		//----set_shape...
		if (PlayerPrefs.HasKey ("s208C2_Cake_Shape")) 
			cake_Shape [PlayerPrefs.GetInt ("s208C2_Cake_Shape")].SetActive (true);
		else
			cake_Shape [0].SetActive (true);
		
		//----set_cream
		if (PlayerPrefs.HasKey ("s208C2_Cake_Cream")) {
			int cnt = PlayerPrefs.GetInt ("s208C2_Cake_Cream");
			// Only values 0 to 2 pick a group; any other stored value leaves this layer hidden.
			// Syrup and fruit below follow the same rule.
			switch (cnt) {
			case 0:
				foreach (var obj in cake_Cream01)
					obj.SetActive (true);
				break;
				
			case 1:
				foreach (var obj in cake_Cream02)
					obj.SetActive (true);
				break;
				
			case 2:
				foreach (var obj in cake_Cream03)
					obj.SetActive (true);
				break;
			}
		}
		else
			foreach (var obj in cake_Cream01)obj.SetActive (true);

		//---set_syrup...
		if (PlayerPrefs.HasKey ("s208C2_Cake_Syrup")) {
			int cnt = PlayerPrefs.GetInt ("s208C2_Cake_Syrup");
			switch (cnt) {
			case 0:
				foreach (var obj in cake_Syrup01)
					obj.SetActive (true);
				break;
				
			case 1:
				foreach (var obj in cake_Syrup02)
					obj.SetActive (true);
				break;
				
			case 2:
				foreach (var obj in cake_Syrup03)
					obj.SetActive (true);
				break;
			}
		}
		else
			foreach (var obj in cake_Syrup01)
				obj.SetActive (true);

		//---set_fruit...
		if (PlayerPrefs.HasKey ("s208C2_Cake_Fruit")) {
			int cnt = PlayerPrefs.GetInt ("s208C2_Cake_Fruit");
			switch (cnt) {
			case 0:
				foreach (var obj in cake_Fruit01)
					obj.SetActive (true);
				break;
				
			case 1:
				foreach (var obj in cake_Fruit02)
					obj.SetActive (true);
				break;
				
			case 2:
				foreach (var obj in cake_Fruit03)
					obj.SetActive (true);
				break;
			}
		}
		else
			foreach (var obj in cake_Fruit01)
				obj.SetActive (true);

	}
}
