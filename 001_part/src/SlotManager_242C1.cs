using UnityEngine;

/// <summary>
/// The colour papers of stage 3 of 242C1. Each slot holds one paper made from paperPrefab[slot]
/// (named colorPaper, so the papers are "colorPaper(Clone)"). When a paper is picked up a new one
/// grows in its slot; when a paper is sent home the spare one in its slot goes away.
/// </summary>
[System.Serializable]
public class SlotManager_242C1 : MonoBehaviour
{
	public GameObject[] paperPrefab;
	public Transform[] slot;
	
	private GameObject[] slotObject;
	
	public virtual void Start ()
	{
		slotObject = new GameObject[slot.Length];
		for (int i = 0; i < slot.Length; i++)
			slotObject[i] = MakePaper(i);
	}
	
	public virtual void CreateSlotObject (int i)
	{
		slotObject[i] = MakePaper(i);
		slotObject[i].GetComponent<Stage3Paper_242C1>().Create();
	}
	
	public virtual void DestroySlotObject (int i, GameObject paper)
	{
		if (slotObject[i] != null && slotObject[i] != paper)
			Destroy(slotObject[i]);
		slotObject[i] = paper;
	}
	
	GameObject MakePaper (int i)
	{
		GameObject paper = Instantiate(paperPrefab[i], slot[i].position, slot[i].rotation);
		paper.SetActive(true);
		Stage3Paper_242C1 p = paper.GetComponent<Stage3Paper_242C1>();
		p.SetmySlotNumber(i);
		p.SetBasePosition(slot[i].position);
		p.SetBaseScale(paperPrefab[i].transform.localScale);
		return paper;
	}
}
