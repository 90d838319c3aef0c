using UnityEngine;

[System.Serializable]
public class Count : MonoBehaviour {
	public GameObject[] obj;
	public int cnt = 0;

	//Use this for initialization
	public virtual void Start () {
	
	}
	
	//Update is called once per frame
	public virtual void Update () {
	
	}

	/// <summary>
	/// Each call activates obj[cnt], then advances cnt so the next call shows the following object.
	/// </summary>
	public virtual void AddCount(){
		for(int i = 0; i < obj.Length; i++)
		{
		obj[cnt].SetActive(true);	
		}
		cnt++;
	}

}
