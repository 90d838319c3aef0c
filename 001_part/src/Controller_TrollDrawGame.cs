/*
 * Runs a coloring game in which the player picks one of the pen objects and then clicks parts of
 * the troll to color them. TimeCheck waits startDelayTime and enlarges the current pen. After that
 * it calls CheckProcess every frame until every collider in cols has been painted, then waits
 * endDelayTime and deactivates this object. CheckClickTroll works out whether a click hit a troll
 * part or a pen. A pen hit changes the selection and paints nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Controller_TrollDrawGame : MonoBehaviour {

	public Camera cam;
	public Collider[] cols;
	
	public GameObject[] penColors;
	
	public GameObject obj_Troll;
	
	public float startDelayTime;
	public float endDelayTime;
	
	private Ray ray;
	private RaycastHit hit;
	
	private bool isActionStart;
	private bool isEndAction;
	private int count;
	private int penColorID;
	private int trollID;
	
	private Color[] penColorType;
	
	public virtual void Start()
	{
		isActionStart = true;
		
		trollID = -1;
		
		// The pen index selects from these four colors, so penColorID from 0 to 3 maps to blue,
		// green, red and yellow.
		penColorType = new Color[4];
		penColorType[0] = Color.blue;
		penColorType[1] = Color.green;
		penColorType[2] = Color.red;
		penColorType[3] = Color.yellow;

		StartCoroutine("TimeCheck");
	}

	public virtual IEnumerator TimeCheck()
	{
		
		while(true)
		{
			if(isActionStart)
			{
				yield return new WaitForSeconds(startDelayTime);
				
				// penColorID starts at 0, so the first pen is shown enlarged as selected.
				penColors[penColorID].transform.localScale = new Vector3(1.2f, 1, 2.4f);
				isActionStart = false;
			}
			else
			{
				CheckProcess();
				
				if(isEndAction)
				{
					isActionStart = false;
					
					yield return new WaitForSeconds(endDelayTime);
					// Deactivating the object also stops this coroutine, so the loop does not run
					// on.
					this.gameObject.SetActive(false);
				}
			}
			
			yield return null;
		}
		
	}
	
	public virtual void CheckProcess()
	{
		if(isEndAction) return;
		
		// Only a new press counts, unlike a held button, so one click paints at most one part.
		if(Input.GetMouseButtonDown(0))
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);

			if( Physics.Raycast(ray, out hit, 100)) {	
				
				if(Time.timeScale==0) return;
				
				if(CheckClickTroll(hit.transform.gameObject))
				{
					if(trollID >= 0 && trollID < obj_Troll.renderer.materials.Length)
					{
						obj_Troll.renderer.materials[trollID].color = penColorType[penColorID];
						
						count++;
						// Each collider is turned off when hit, so it can be counted only once,
						// and the game ends when count reaches the number of colliders.
						if(count >= cols.Length) isEndAction = true;
					}
				}
			}
		}		
	}
	
	public virtual bool CheckClickTroll(GameObject obj_Target)
	{
		bool resCheck = false;
		
		for(int i=0; i<cols.Length; i++)
		{
			if(obj_Target == cols[i].gameObject)
			{
				// The material index is the collider index plus one: hitting cols[0] paints
				// material 1.
				trollID = i+1;
				
				cols[i].gameObject.SetActive(false);
				
				resCheck = true;
			}
		}
		
		for(int i=0; i<penColors.Length; i++)
		{
			if(obj_Target == penColors[i])
			{
				// The old pen goes back to normal size before the new pen is enlarged.
				penColors[penColorID].transform.localScale = new Vector3(1, 1, 2);
				
				penColorID = i;
				penColors[i].transform.localScale = new Vector3(1.2f, 1, 2.4f);
				
				// A pen click returns false, so CheckProcess does not paint anything for it.
				resCheck = false;
			}
		}
		
		return resCheck;
	}
}
