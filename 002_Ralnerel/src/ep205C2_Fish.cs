/*
 * A fish that reacts to a rod hit. MoveOutScreen, sent by the rod on a collision, plays the
 * surprise animation, stops the FishBehavior routine and sends the fish straight ahead at its own
 * speed.
 */
using UnityEngine;
public class ep205C2_Fish : FishBehavior
{
    public int indexSurprise;
    public int indexMove;

    private bool bMoveOutScreen = false;
    private Animator target;
	protected override void Start () {
        base.Start();
        target = this.GetComponent<Animator>();
	}
	
    void Surprise()        
    {
        target.SetBool("Action", true);
        target.SetBool("LoopAction", false);
        target.SetFloat("ActionType", indexSurprise);   
    }

    void MoveOutScreen()
    {
        bMoveOutScreen = true;

        Surprise();
        BehaviorStop();
        target.SetFloat("Speed", 0);

        // The travel distance is the diagonal of the boundary's horizontal bounds. For example, a
        // 6 by 8 box gives 10 units, which is longer than any straight horizontal line across that
        // box.
        Vector3 exitPos = transform.position + transform.forward * Mathf.Sqrt(Mathf.Pow(boundary.renderer.bounds.size.x, 2) + Mathf.Pow(boundary.renderer.bounds.size.z, 2));
        isMoving = true;
        iTween.MoveTo(this.gameObject, iTween.Hash("name", "Move" + GetInstanceID(), "position", exitPos, "easetype", "linear",
                                                                     "speed", speed));

        TurnFinish();

    }
}
