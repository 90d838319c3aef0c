/*
 * Runs a tap-the-note rhythm round built around one chosen character. At Start it takes the slot
 * holding NO_I_CANT in the shared game index table as the play index, puts every character into an
 * idle loop and shows that slot's cutscene. Nothing else happens until another object sends
 * ActionStart, which starts the music, passes the index to the note creator and sets the other
 * characters looping. While the round runs, a click on a CollisionBox object advances the note
 * creator and makes the chosen character act. When the music stops, the end item gets the index
 * and starts.
 */
using UnityEngine;

public class e205W2_RythmeGameController : MonoBehaviour {    
    public GameObject[] charactors;
    public GameObject[] playCutscene;
    public Camera cam;
    public GameObject noteCreator;
    public AudioSource bgm;
    public GameObject endActionItem;
    
    /// <summary>
    /// Kept as a field, so it holds the result of the most recent raycast.
    /// </summary>
    RaycastHit hit = new RaycastHit();
    /// <summary>
    /// Update does nothing until ActionStart sets this, and it is cleared when the music ends so
    /// the end item is messaged only once.
    /// </summary>
    bool bActionStart;
    
    void Start () {
        SetPlayIndex();
        SetIdleAction();
        playCutscene[playIndex].SetActive(true);
    }
    
    /// <summary>
    /// Stays 0 if no slot holds NO_I_CANT.
    /// </summary>
    int playIndex;
    void SetPlayIndex()
    {
        // The loop keeps the last match, so matches at slots 1 and 3 give 3.
        for(int i=0; i<e205W2_GameIndexInfo.gameIndex.Length; i++)
        {
            if(e205W2_GameIndexInfo.gameIndex[i] == e205W2_GameIndexInfo.NO_I_CANT)
            {
                playIndex = i;
            }
        }
    }
    
    void Update () {
        if(bActionStart == false)
        {
            return;
        }
        
        // The click check below still runs in the same frame the music ends.
        if(bgm.isPlaying == false)
        {
            bActionStart = false;
            endActionItem.SendMessage("SetIndex", playIndex, SendMessageOptions.DontRequireReceiver);
            endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
        
        if(Input.GetMouseButtonDown(0))
        {
            if(IsNoteClick())
            {
                noteCreator.SendMessage("SetSuccessStep", SendMessageOptions.DontRequireReceiver);
                charactors[playIndex].SendMessage("PlayAction", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    bool IsNoteClick()
    {
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
        // Only objects within 20 units along the ray count.
        if (Physics.Raycast(ray, out hit, 20f))
        {
            // A paused game ignores clicks even when something is hit.
            if(Time.timeScale == 0f)
            {
                return false;
            }
            
            if(hit.transform.gameObject.tag == "CollisionBox")
            {
                return true;
            }
        }
        return false;
    }
    
    void ActionStart()
    {
        bActionStart = true;
        bgm.Play();
        noteCreator.SendMessage("SetIndex", playIndex, SendMessageOptions.DontRequireReceiver);
        noteCreator.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        SetPlayAction();
    }
    
    void SetIdleAction()
    {
        // This walks the length of the index table, so charactors needs at least that many
        // entries.
        for(int i=0; i<e205W2_GameIndexInfo.gameIndex.Length; i++)
        {
            charactors[i].SendMessage("IdleLoopAction", SendMessageOptions.DontRequireReceiver);
        }
    }
    
    void SetPlayAction()
    {
        for(int i=0; i<e205W2_GameIndexInfo.gameIndex.Length; i++)
        {
            // The chosen character is skipped here and only acts on successful clicks.
            if(i != playIndex)
            {
                charactors[i].SendMessage("PlayLoopAction", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
}
