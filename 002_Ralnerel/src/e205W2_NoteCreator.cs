using UnityEngine;

/// <summary>
/// The notes of the e205/W2 rhythm round: from ActionStart, the playing character's note shows every
/// interval seconds while the song plays; a hit (SetSuccessStep) takes it away until the next one.
/// </summary>
public class e205W2_NoteCreator : MonoBehaviour {
    public GameObject[] notes;      // one hidden note per character, tagged "CollisionBox"
    public AudioSource bgm;
    public float interval = 1f;

    int index;

    void SetIndex(int i)
    {
        index = i;
    }

    void ActionStart()
    {
        InvokeRepeating("CreateNote", 0f, interval);
    }

    void CreateNote()
    {
        notes[index].SetActive(bgm.isPlaying);
        if(bgm.isPlaying == false)
        {
            CancelInvoke("CreateNote");
        }
    }

    void SetSuccessStep()
    {
        notes[index].SetActive(false);
    }
}
