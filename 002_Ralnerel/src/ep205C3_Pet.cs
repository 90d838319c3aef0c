/*
 * A pet that plays a random bark action when sent ActionStart, and otherwise turns toward
 * positions sent by LookAtPosition. bActing blocks both while an action runs. Update clears it
 * once an animator state tagged "action" passes 90% of its normalized time.
 */
using UnityEngine;

public class ep205C3_Pet : MonoBehaviour
{
    public Transform head;
    public ActorChar target;
    public AudioSource[] sound_dog;
    public GameObject controller;
    private Animator targetAnimator;
    private Transform initHeadTransform;
    private bool bActing = false;
	// Use this for initialization
	void Start ()
    {
        targetAnimator = this.gameObject.GetComponent<Animator>();
        initHeadTransform = head.transform;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (targetAnimator.GetCurrentAnimatorStateInfo(0).IsTag("action"))
        {
            if(targetAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f)
            {
                targetAnimator.SetBool("Action", false);
                bActing = false;
            }
        }
    }
    void ActionStart()
    {
        if (bActing)
            return;
        // Random.Range with ints excludes the top, so rnd is 3 to 6 and picks sound_dog entries 0
        // to 3. The array needs at least four entries.
        int rnd = Random.Range(3, 7);
        bActing = true;
        sound_dog[rnd-3].Play();
        targetAnimator.SetBool("Action", true);
        targetAnimator.SetFloat("ActionType", rnd);
        // Each action is reported to the controller, which counts actions toward showing the
        // button guide.
        controller.SendMessage("AddActionCount", SendMessageOptions.DontRequireReceiver);
    }
    void LookAtPosition(Vector3 pos)
    {
        if (bActing) return;
        target.LookAt(null, new Vector3(pos.x, pos.z, pos.z), true);
    }
}
