/*
 * Starts a drag game by firing startActionItem, showing the touch hint and giving each checkItem
 * this controller through SetController. SuccessStep, FailStep and PressItem take the results; all
 * but FailStep hide the hint.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ep207C2_Controller_drag_game : MonoBehaviour {
    public GameObject startActionItem;
    public GameObject[] successActionItem;
    public GameObject failActionItem;

    int successCount;
    public int totalSuccessCount=1;
    
    public GameObject[] checkItem;
    public GameObject eff_touch;//윤위치 클릭 깜박임

    // Use this for initialization
    public void Start () {
        startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        eff_touch.SetActive(true);

        for(int i=0;i<checkItem.Length;i++)
            checkItem[i].SendMessage("SetController", gameObject, SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
    public void Update() {
	
	}

    public void SuccessStep()
    {
		UnityEngine.Debug.Log( "successcount : " + successCount ); 
            // The nth call starts successActionItem[n-1], so the array needs at least as many
            // entries as successes reported.
            successActionItem[successCount].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            eff_touch.SetActive(false);
            successCount++;
    }

    public void FailStep()
    {
		Debug.Log("failstep");
        failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
    }

    public void PressItem()
    {
        eff_touch.SetActive(false);
    }
}
