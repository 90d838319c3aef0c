using UnityEngine;

/// <summary>
/// The frying pan of the cooking game. Each ingredient that lands in it shows its food here (SetFood
/// with the ingredient's id), and the pan grows while an ingredient is held over it
/// (TriggerObject_e109W1G3), back to its size when it leaves.
/// </summary>
[System.Serializable]
public class FryingPan_e109W1G3 : MonoBehaviour {

	public GameObject[] food;
	Vector3 baseScale;
	
	public virtual void Start () {
		baseScale = transform.localScale;
	}
	
	public virtual void SetFood (int id) {
		food[id].SetActive(true);
	}
	
	public virtual void SizeUp () {
		transform.localScale = baseScale * 1.2f;
	}
	
	public virtual void CancleSizeUpDown () {
		transform.localScale = baseScale;
	}
}
