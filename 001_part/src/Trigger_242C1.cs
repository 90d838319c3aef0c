/*
 * Completes a drawing stage after four objects named drawColl enter this trigger. Each one is
 * disabled on entry so it counts only once, and at zero the alpha texture hides and completeScene
 * appears.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Trigger_242C1 : MonoBehaviour
{
	public GameObject completeScene;

	public GameObject alphaTextureObject;

	private int collCount;

	public Trigger_242C1()
	{
		collCount = 4;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name.ToString() == "drawColl")
		{
			print("collCount--");
			collCount--;
			((SphereCollider)other.gameObject.GetComponent(typeof(SphereCollider))).enabled = false;
			other.gameObject.SetActive(false);
			if (collCount <= 0)
			{
				End();
			}
		}
	}

	public virtual void End()
	{
		alphaTextureObject.SetActive(false);
		completeScene.SetActive(true);
	}

	public virtual void Main()
	{
	}
}
