/*
 * Lets the player pick characters one at a time by tapping them, and records each pick in the
 * shared game index table. Start sends the start item 0 when no slot is set and 1 otherwise. An
 * animation calls TouchEnable, which opens input, shows guide effects on unpicked slots and starts
 * an idle timer. Each time the timer runs out, the wait item plays with the same 0 or 1 index. A
 * tap on a Player-tagged object finds its slot in checkItem. For an unpicked slot, the tap closes
 * input, hides the guides, stores NO_I_CANT or YES_I_CAN, and starts that slot's success item with
 * step 1 or 0.
 */
using UnityEngine;

public class e205W2_SimpleSelectGame : MonoBehaviour {
    
    public Camera cam;
    public GameObject[] checkItem; //isClickItemCharactor 체크용
    public GameObject startActionItem;
    public GameObject[] successActionItem;
    public GameObject waitActionItem;
    public float waitDelayTime;
    public GameObject[] touchWaitEffect;
    public AudioSource touchSound;

    float limitTime;
    int selectIndex;
    GameObject hitObj;
    bool bTouchEnable;
    
    void Start () {
        // Mathf.Min clamps the count, so 3 set slots give index 1 and none gives 0.
        startActionItem.SendMessage("SetIndex", Mathf.Min(GetSelectCount(), 1), SendMessageOptions.DontRequireReceiver);
        startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
    }
    
    int GetSelectCount()
    {
        int selectCount=0;
        for(int i=0; i<e205W2_GameIndexInfo.gameIndex.Length; i++)
        {
            // Any nonzero value counts as a set slot.
            if(e205W2_GameIndexInfo.gameIndex[i] != 0)
            {
                selectCount++;
            }
        }
        return selectCount;
    }
    //애니메이션 라인을통해서 활성화.
    void TouchEnable()
    {
        bTouchEnable = true;
        SetGuide(true);
        TimerReset();
    }
    
    void Update () {
        if(bTouchEnable == false)
        {
            return;
        }
        
        // The countdown only runs while touch is enabled.
        limitTime -= Time.deltaTime;
        if(limitTime < 0f)
        {
            waitActionItem.SendMessage("SetIndex", Mathf.Min(GetSelectCount(), 1), SendMessageOptions.DontRequireReceiver);
            waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            // The wait action repeats every waitDelayTime seconds until a pick is made.
            TimerReset();
        }

        if (Input.GetMouseButtonDown(0))
        {
            if(isClickItemCharactor() == true)
            {
                touchSound.Play();
                SetSelectedItemIndex();
                
                // An already-picked slot returns here and leaves input on.
                if(e205W2_GameIndexInfo.gameIndex[selectIndex] > 0)
                {
                    return;
                }
                
                int gameStep = GetGameStep();
                
                // Input stays off until the animation calls TouchEnable again.
                bTouchEnable = false;
                SetGuide(false);
                successActionItem[selectIndex].SendMessage("SetIndex", gameStep, SendMessageOptions.DontRequireReceiver);
                successActionItem[selectIndex].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    bool isClickItemCharactor()
    {
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 20f))
        {
            if(hit.transform.gameObject.tag == "Player")
            {
                SetSelectedItemIndex();
                hitObj = hit.transform.gameObject; 
                // With its collider off, this object is no longer hit by later taps.
                hit.collider.enabled = false;
                return true;  
            }
        }
        return false;
    }
    
    void SetSelectedItemIndex()
    {
        // The last matching entry wins, and with no match selectIndex keeps its previous value.
        for(int i=0; i<checkItem.Length; i++)
        {
            if(checkItem[i] == hitObj)
            {
                selectIndex = i;
            }
        }
    }
    
    int GetGameStep()
    {
        int sum = 0;
        for(int i=0; i<e205W2_GameIndexInfo.gameIndex.Length; i++)
        {
            sum += e205W2_GameIndexInfo.gameIndex[i];
        }
        
        // If the values sum to length minus one, e.g. 3 with 4 slots, the pick is stored as
        // NO_I_CANT and step 1 is returned. Any other sum stores YES_I_CAN and returns 0. The
        // rhythm controller later plays the slot holding NO_I_CANT.
        if(sum == e205W2_GameIndexInfo.gameIndex.Length - 1)
        {
            e205W2_GameIndexInfo.gameIndex[selectIndex] = e205W2_GameIndexInfo.NO_I_CANT;
            return 1;
        }
        else
        {
            e205W2_GameIndexInfo.gameIndex[selectIndex] = e205W2_GameIndexInfo.YES_I_CAN;
            return 0;
        }
    }
    
    void SetGuide(bool bActivate)
    {
        for (int i = 0; i < e205W2_GameIndexInfo.gameIndex.Length; i++)
        {
            if (bActivate == true)
            {
                // When turning the guides on, only unpicked slots (value 0) show an effect.
                // Turning them off hides every effect.
                if (e205W2_GameIndexInfo.gameIndex[i] == 0)
                {
                    touchWaitEffect[i].SetActive(bActivate);
                }
            }
            else
            {
                touchWaitEffect[i].SetActive(bActivate);
            }
        }
    }

    void TimerReset()
    {
        limitTime = waitDelayTime;
    }
    
}
