using UnityEngine;

/// <summary>
/// The world map's data: keeps the location of the icon last tapped, and fills the popup with that
/// location's items before it opens.
/// </summary>
[System.Serializable]
public class doraWorld_Data_Manager : MonoBehaviour {
	public doraWorld_Controller doraWorld_controller;
	// The items of each location, by its icon's id: one object holding them, copied into the popup.
	public GameObject[] location_items;

	public virtual void  SaveCurrentLocationName ( string name ){
		PlayerPrefs.SetString("CurrentLocationName", name);
	}

	public virtual void  CreateItem ( int id ){
		GameObject items = Instantiate(location_items[id]);
		items.transform.parent = doraWorld_controller.popup_windows.GetComponent<doraWorld_Popup_Window>().itemPerant.transform;
		// The popup opens from the tapped icon, the one with this id.
		foreach (doraWorld_Icon icon in FindObjectsOfType(typeof(doraWorld_Icon)))
			if (icon.Get_id() == id) doraWorld_controller.OpenWindows(icon.gameObject);
	}
}
