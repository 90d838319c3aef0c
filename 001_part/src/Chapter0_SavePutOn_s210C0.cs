/*
 * Stores the chosen dress and headband as 1 or 2 under two PlayerPrefs keys, so the choice
 * persists across scenes and sessions.
 */
using UnityEngine;

[System.Serializable]
public class Chapter0_SavePutOn_s210C0 : MonoBehaviour {
	public Chapter0_SavePutOn_s210C0()
	{
	}
	
	public virtual void Start () {}
	
	public virtual void Update () {}

	public virtual void DoraDress01() 	{	PlayerPrefs.SetInt(	"S210C0_SelectDress", 1);	}

	public virtual void DoraDress02()	{	PlayerPrefs.SetInt(	"S210C0_SelectDress", 2);	}
	
	public virtual void DoraHeadband01()	{	PlayerPrefs.SetInt(	"S210C0_SelectHeadband", 1);	}
	
	public virtual void DoraHeadband02()	{	PlayerPrefs.SetInt(	"S210C0_SelectHeadband", 2);	}

	public virtual void Main () {}
}
