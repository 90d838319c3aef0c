using UnityEngine;

public class HeartIconManager_with111 : MonoBehaviour {
	public GameObject[] heart;
	private int iter;
	// Use this for initialization
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void Init()
	{
		iter = 0;
	}
	/// <summary>
	/// iter is reset in Init but this method does nothing with it.
	/// </summary>
	public void AddHeartIcon()
	{
	}
}
