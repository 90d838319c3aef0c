using UnityEngine;
using System.Collections;

[System.Serializable]
public class AlphaManager : MonoBehaviour {
	public GameObject obj_Target;
	public float value_Alpha;
	public float delayTime;
	
	public AlphaManager (){
		value_Alpha = 1F;
	}

	public virtual IEnumerator ActionStart (){
		yield return new WaitForSeconds(delayTime);
		ActionPlay ();
		yield return null;
	}

	/// <summary>
	/// Sets only the alpha of the target material colour and keeps RGB. The default of 1 is fully
	/// opaque.
	/// </summary>
	public virtual void ActionPlay (){
		float _rf1 = value_Alpha;
		Color _rc1 = obj_Target.renderer.material.color;
		float _lf1;
		float _rf2;
		_rc1.a = _lf1 = (_rf2 = _rf1);
		Color _lc1;
		obj_Target.renderer.material.color = (_lc1 = _rc1);
	}

	public virtual void Main (){
	}
}
