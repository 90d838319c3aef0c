/*
 * Scrolls a background strip left, leapfrogs two child panels to keep it filled, and triggers
 * items per segment on request. While scrolling, Update moves backgroundParent 0.05 units left
 * whenever 0.01 s have passed, at most once per frame. Each time the parent passes limitPosition,
 * one of the two child panels, alternating, jumps 60.7 right and the limit moves 30 further left.
 * The resulting changeCount picks the objectActiveItem that ActionPlay starts; ActionStop pauses
 * scrolling and starts the next cutscene item.
 */
using UnityEngine;

[System.Serializable]
public class MoveGameController : MonoBehaviour {
	public float delayTime;
	private bool bBackgroundChange;
	public GameObject backgroundParent;
	public GameObject[] backgroundChild;
	private GameObject backgroundFirst;
	private GameObject backgroundSecond;
	
	private int changeCount;
	private int stopCount;
	private int limitPosition;
	private float timer;
	private int[] stopPosition;
	public GameObject[] objectActiveItem;
	public GameObject[] cutsceneActionItem;
	
	public MoveGameController (){
		limitPosition = -5;
		timer = 0.01f;
		stopPosition = new int[]{-29, -61, -93, -116};
	}

	public virtual void OnEnable (){
		bBackgroundChange = true;
	}

	public virtual void OnDisable (){
		bBackgroundChange = false;
	}

	public virtual void Update (){
		if (bBackgroundChange){
			timer -= Time.deltaTime;
			if (!(timer > 0)){
				Vector3 parentPos = backgroundParent.transform.localPosition;
				parentPos.x -= 0.05f;
				backgroundParent.transform.localPosition = parentPos;
				// Example: the first jump happens once x drops below -5 and moves
				// backgroundChild[1]; the next thresholds are -35, then -65.
				if (!(backgroundParent.transform.localPosition.x>=limitPosition)){
					Vector3 childPos = backgroundChild[(changeCount+1)%2].transform.localPosition;
					childPos.x += 60.7f;
					backgroundChild[(changeCount+1)%2].transform.localPosition = childPos;
					changeCount++;
					limitPosition -= 30;
				}
				timer = 0.01f;
			}
		}
	}

	public virtual void ActionStop (){
		AnimationStop();
		cutsceneActionItem[stopCount].BroadcastMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
		stopCount++;
	}

	public virtual void ActionPlay (){
		if (changeCount>=objectActiveItem.Length||changeCount<0){
			return;
		}
		objectActiveItem[changeCount].BroadcastMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void AnimationStart (){
		bBackgroundChange = true;
	}

	public virtual void AnimationStop (){
		bBackgroundChange = false;
	}

	public virtual void Main (){
	}
}
