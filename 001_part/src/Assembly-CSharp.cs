/*
 * Drives two penguin mini-games and two small visual helpers. Penguin_235C3_01 chains iTween
 * tweens: a walk to the first move point, then three lob jumps, with each tween's oncomplete
 * starting the next step. GameController_235C3_02 shuffles penguins onto points at start, then
 * scores touches by object name and ends the game once both the father and the mother penguin are
 * found. Each Penguin_235C3_02 takes its pose and exit path from its Point_235C3_02, and reads the
 * travel time for each path segment from OutPoint_235C3_02. The line renderer grows by one vertex
 * per AddVertex call, and the button alpha helper shows a material fully opaque before fading it
 * back.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using Array = System.Array;

[Serializable]
public class Penguin_235C3_01 : MonoBehaviour
{
    public GameController_235C3_01 GameController;

    public GameObject player;

    /// <summary>
    /// Moved only vertically by Jump, so the lob arc rides on top of outer's horizontal travel.
    /// </summary>
    public GameObject inner;

    /// <summary>
    /// Carries the horizontal travel for both walking and jumping; its tweens fire the oncomplete
    /// callbacks that advance the sequence.
    /// </summary>
    public GameObject outer;

    public GameObject aniWalkStart;

    public GameObject aniJumpStart;

    public GameObject aniIdle;

    public Transform[] movePoint;

    public Transform[] jumpPoint;

    /// <summary>
    /// Rise of each jump in world units; Jump subtracts the same amount on the way down.
    /// </summary>
    public float lobHeight;

    /// <summary>
    /// Sets the length of the rise, the fall and outer's horizontal move: the rise and the move end
    /// at 0.3 + lobTime s, and the fall ends at 0.3 + 2 × lobTime s.
    /// </summary>
    public float lobTime;

    /// <summary>
    /// Index of the next movePoint; only Start reads it, so only movePoint[0] is used.
    /// </summary>
    private int moveCount;

    /// <summary>
    /// Index of the next jumpPoint; jumps run while it is at most 2, so three jumps use
    /// jumpPoint[0] to jumpPoint[2].
    /// </summary>
    private int jumpCount;

    public Penguin_235C3_01()
    {
    }

    public virtual void Start()
    {
        // The walk's oncomplete calls EndMove, which starts the jump chain.
        GotoWalk(movePoint[moveCount++].position);
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// All three tweens wait 0.3 s: inner rises with easeOutQuad and then falls by the same height
    /// with easeInCubic once the rise ends, while outer glides linearly to targetPos and calls
    /// JumpSuccess when it arrives.
    /// </summary>
    public virtual void Jump(Vector3 targetPos)
    {
        aniJumpStart.SetActive(true);
        iTween.MoveBy(inner, iTween.Hash("y", lobHeight, "time", lobTime, "delay", 0.3f, "easeType", iTween.EaseType.easeOutQuad));
        iTween.MoveBy(inner, iTween.Hash("y", 0 - lobHeight, "time", lobTime, "delay", lobTime + 0.3f, "easeType", iTween.EaseType.easeInCubic));
        iTween.MoveTo(outer, iTween.Hash("position", targetPos, "time", lobTime, "delay", 0.3f, "easeType", iTween.EaseType.linear, "oncomplete", "JumpSuccess", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Trace: EndMove starts jump 0 (jumpCount 1); JumpSuccess starts jumps 1 and 2 (jumpCount 3);
    /// the next JumpSuccess falls through to EndMove, whose guard now fails, so the chain stops.
    /// </summary>
    public virtual IEnumerator JumpSuccess()
    {
        yield return new WaitForSeconds(0.3f);
        if (jumpCount <= 2)
        {
            Jump(jumpPoint[jumpCount++].position);
        }
        else
        {
            EndMove();
        }
    }

    public virtual void GotoWalk(Vector3 targetPos)
    {
        aniWalkStart.SetActive(true);
        // The walk takes a fixed 3 s whatever the distance.
        iTween.MoveTo(outer, iTween.Hash("position", targetPos, "time", 3, "easeType", iTween.EaseType.linear, "oncomplete", "EndMove", "oncompletetarget", this.gameObject));
    }

    public virtual void EndMove()
    {
        // Same guard as JumpSuccess, so a call after the third jump does nothing.
        if (jumpCount <= 2)
        {
            Jump(jumpPoint[jumpCount++].position);
        }
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class GameController_235C3_02 : MonoBehaviour
{
    public Touch_Controller touchController;

    public WaitingMessage waitingMessageObject;

    /// <summary>
    /// PenguinSetPosition indexes this with the same loop counter it uses for penguinPoint, so it
    /// needs at least as many entries as penguinPoint.
    /// </summary>
    public GameObject[] penguin;

    public Transform[] penguinPoint;

    public GameObject[] successAction;

    public GameObject soundSuccess;

    public GameObject soundFail;

    public GameObject dialogEnd;

    /// <summary>
    /// Counts hits on the father and mother penguins; End compares it with _completeCount, which
    /// the constructor sets to 2.
    /// </summary>
    private int _successCount;

    private int _completeCount;

    private GameObject hitObject;

    public GameController_235C3_02()
    {
        _completeCount = 2;
    }

    public virtual void Start()
    {
        PenguinSetPosition();
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Scores a touched object by its GameObject name; any other name changes nothing but still
    /// schedules End.
    /// </summary>
    public virtual void HitObject(Transform t)
    {
        waitingMessageObject.WaitingStop();
        if ((bool)t.transform.gameObject)
        {
            string text = t.transform.gameObject.name.ToString();
            if (text == "npc_father_penguin")
            {
                // A counted hit switches the penguin's collider off; successAction[0] is the
                // reaction for the father and successAction[1] for the mother.
                hitObject = t.transform.gameObject;
                soundSuccess.SetActive(true);
                ((Penguin_235C3_02)hitObject.GetComponent(typeof(Penguin_235C3_02))).SetCollider(false);
                successAction[0].SetActive(true);
                _successCount++;
            }
            else if (text == "npc_mother_penguin")
            {
                soundSuccess.SetActive(true);
                hitObject = t.transform.gameObject;
                ((Penguin_235C3_02)hitObject.GetComponent(typeof(Penguin_235C3_02))).SetCollider(false);
                successAction[1].SetActive(true);
                _successCount++;
            }
            else if (text == "npc_basic_penguin")
            {
                // A wrong penguin plays the fail sound and flaps its wings, but the count stays
                // the same.
                soundFail.SetActive(true);
                hitObject = t.transform.gameObject;
                ((Penguin_235C3_02)hitObject.GetComponent(typeof(Penguin_235C3_02))).AniWing();
            }
        }
        // End runs 1 s after every hit to check whether both targets are found.
        Invoke("End", 1f);
    }

    public virtual void NULLHitObject()
    {
    }

    public virtual void DragObject(Transform t)
    {
    }

    /// <summary>
    /// Called on release; forgets the current target and restarts the waiting message that
    /// HitObject stopped.
    /// </summary>
    public virtual void ActionObject(Transform t)
    {
        if ((bool)hitObject)
        {
            hitObject = null;
        }
        waitingMessageObject.WaitingStart();
    }

    /// <summary>
    /// Penguin num goes to point array[num], a random permutation, so each point gets one penguin;
    /// the point records the penguin, and the penguin copies the point's pose and exit path.
    /// </summary>
    public virtual void PenguinSetPosition()
    {
        int num = 0;
        int num2 = default(int);
        int[] array = new int[penguinPoint.Length];
        array = Shuffle(penguinPoint.Length);
        for (num = 0; num < array.Length; num++)
        {
            num2 = array[num];
            ((Point_235C3_02)penguinPoint[num2].GetComponent(typeof(Point_235C3_02))).SetPenguin(penguin[num].gameObject);
            ((Penguin_235C3_02)penguin[num].GetComponent(typeof(Penguin_235C3_02))).SetPoint(penguinPoint[num2].transform);
        }
    }

    /// <summary>
    /// Builds the identity array 0..size-1 and then swaps each position with a randomly chosen
    /// earlier one.
    /// </summary>
    public virtual int[] Shuffle(int size)
    {
        int[] array = new int[size];
        int b = default(int);
        int num = default(int);
        int num2 = default(int);
        for (num = 0; num < size; num++)
        {
            array[num] = num;
        }
        for (num = 0; num < Extensions.get_length(array); num++)
        {
            // Unity's integer Range excludes its upper bound, so b is below num, and at num 0
            // Range(0, 0) returns 0 (a self-swap). Example for size 3: [0,1,2]; num 1 gives b 0 →
            // [1,0,2]; num 2 with b 1 → [1,2,0].
            b = UnityEngine.Random.Range(0, num);
            num2 = array[b];
            array[b] = array[num];
            array[num] = num2;
        }
        return array;
    }

    /// <summary>
    /// Touch is disabled and the end dialog shown only once the count reaches _completeCount;
    /// earlier calls do nothing.
    /// </summary>
    public virtual void End()
    {
        if (_successCount >= _completeCount)
        {
            touchController.Disable_Touch();
            waitingMessageObject.WaitingStop();
            dialogEnd.SetActive(true);
        }
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class OutPoint_235C3_02 : MonoBehaviour
{
    /// <summary>
    /// Seconds Penguin_235C3_02 spends travelling to this waypoint of its exit path.
    /// </summary>
    public float myTime;

    public OutPoint_235C3_02()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual float GetTime()
    {
        return myTime;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class Penguin_235C3_02 : MonoBehaviour
{
    public Transform myPoint;

    private Animator myAni;

    private Transform[] outPathPoint;

    /// <summary>
    /// Index of the next exit-path point; GetOut and NextMovePath advance it after reading.
    /// </summary>
    private int iter;

    public Penguin_235C3_02()
    {
    }

    public virtual void Start()
    {
        myAni = (Animator)this.GetComponent(typeof(Animator));
    }

    /// <summary>
    /// One chance in 700 per physics step to flap; at Unity's default 50 steps per second that
    /// averages about one flap every 14 s.
    /// </summary>
    public virtual void FixedUpdate()
    {
        RandomAni();
    }

    /// <summary>
    /// Must run before GetOut, because it fills outPathPoint from the point's Point_235C3_02; it
    /// also snaps the penguin onto the point and copies the point's localRotation.
    /// </summary>
    public virtual void SetPoint(Transform t)
    {
        myPoint = t;
        this.gameObject.transform.position = myPoint.position;
        this.gameObject.transform.localRotation = myPoint.localRotation;
        outPathPoint = ((Point_235C3_02)myPoint.GetComponent(typeof(Point_235C3_02))).GetPathPoint();
    }

    public virtual void SetCollider(bool b)
    {
        // Only the first collider found is toggled: a sphere, otherwise a box.
        if ((bool)(SphereCollider)this.gameObject.GetComponent(typeof(SphereCollider)))
        {
            ((SphereCollider)this.gameObject.GetComponent(typeof(SphereCollider))).enabled = b;
        }
        else if ((bool)(BoxCollider)this.gameObject.GetComponent(typeof(BoxCollider)))
        {
            ((BoxCollider)this.gameObject.GetComponent(typeof(BoxCollider))).enabled = b;
        }
    }

    /// <summary>
    /// Starts the exit walk at outPathPoint[iter]: the penguin turns toward the point over 0.5 s,
    /// then after that 0.5 s delay moves linearly for the point's own time and calls NextMovePath
    /// on arrival. Every path point needs an OutPoint_235C3_02 component.
    /// </summary>
    public virtual void GetOut()
    {
        iTween.LookTo(this.gameObject, iTween.Hash("looktarget", outPathPoint[iter].transform.position, "time", 0.5f));
        float time = ((OutPoint_235C3_02)outPathPoint[iter].gameObject.GetComponent(typeof(OutPoint_235C3_02))).GetTime();
        iTween.MoveTo(this.gameObject, iTween.Hash("position", outPathPoint[iter++].transform.position, "time", time, "easeType", iTween.EaseType.linear, "delay", 0.5f, "oncomplete", "NextMovePath", "oncompletetarget", this.gameObject));
    }

    public virtual void NextMovePath()
    {
        // Stops once iter passes the last point, which leaves the penguin at the end of the path.
        if (iter < outPathPoint.Length)
        {
            iTween.LookTo(this.gameObject, iTween.Hash("looktarget", outPathPoint[iter].transform.position, "time", 0.5f));
            float time = ((OutPoint_235C3_02)outPathPoint[iter].gameObject.GetComponent(typeof(OutPoint_235C3_02))).GetTime();
            iTween.MoveTo(this.gameObject, iTween.Hash("position", outPathPoint[iter++].transform.position, "time", time, "easeType", iTween.EaseType.linear, "delay", 0.5f, "oncomplete", "NextMovePath", "oncompletetarget", this.gameObject));
        }
    }

    public virtual void RandomAni()
    {
        int num = UnityEngine.Random.Range(0, 700);
        if (num == 0)
        {
            AniWing();
        }
    }

    /// <summary>
    /// Puts the Animator into a one-shot action with ActionType 7 and clears it 0.6 s later through
    /// StopAnimation; a second call within 0.6 s queues another stop, and the earlier stop then
    /// ends the newer flap sooner.
    /// </summary>
    public virtual void AniWing()
    {
        myAni.SetBool("NextLoopAction", false);
        myAni.SetBool("LoopAction", false);
        myAni.SetBool("Action", true);
        myAni.SetFloat("ActionType", 7f);
        Invoke("StopAnimation", 0.6f);
    }

    public virtual void StopAnimation()
    {
        myAni.SetBool("NextLoopAction", false);
        myAni.SetBool("LoopAction", false);
        myAni.SetBool("Action", false);
    }

    /// <summary>
    /// Switches to the looping state, with the loop chosen by i through LoopActionType.
    /// </summary>
    public virtual void AniWalk(int i)
    {
        myAni.SetBool("NextLoopAction", false);
        myAni.SetBool("LoopAction", true);
        myAni.SetBool("Action", false);
        myAni.SetFloat("LoopActionType", i);
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class Point_235C3_02 : MonoBehaviour
{
    /// <summary>
    /// Exit path handed by SetPoint to the penguin placed here.
    /// </summary>
    public Transform[] outPathPoint;

    public float outTime;

    /// <summary>
    /// Set by PenguinSetPosition to the penguin assigned to this point.
    /// </summary>
    public GameObject myPenguin;

    public Point_235C3_02()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void SetPenguin(GameObject go)
    {
        myPenguin = go;
    }

    public virtual Transform[] GetPathPoint()
    {
        return outPathPoint;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class ep236_C1_Game02LineRenderer : MonoBehaviour
{
    public Transform[] pointStar;

    public Color c1;

    public Color c2;

    private int vertexCount;

    private LineRenderer lineRenderer;

    /// <summary>
    /// Current vertex count, and also the index of the last pointStar joined, so pointStar needs at
    /// least one more entry than the number of AddVertex calls when the count starts at 1.
    /// </summary>
    public int lengthOfLineRenderer;

    public ep236_C1_Game02LineRenderer()
    {
        c1 = Color.yellow;
        c2 = Color.red;
        lengthOfLineRenderer = 1;
    }

    /// <summary>
    /// Only vertex 0 is placed here; if lengthOfLineRenderer starts above 1, this code sets no
    /// other vertex until AddVertex writes the last one.
    /// </summary>
    public virtual void Start()
    {
        lineRenderer = (LineRenderer)this.gameObject.GetComponent(typeof(LineRenderer));
        lineRenderer.SetColors(c1, c2);
        lineRenderer.SetWidth(0.001f, 0.001f);
        lineRenderer.SetVertexCount(lengthOfLineRenderer);
        lineRenderer.SetPosition(0, pointStar[0].position);
    }

    public virtual void Update()
    {
    }

    public virtual void AddVertex()
    {
        // Example: after Start the line has 1 vertex; the first call makes it 2 and puts vertex 1
        // at pointStar[1].
        lineRenderer.SetVertexCount(lengthOfLineRenderer += 1);
        lineRenderer.SetPosition(lengthOfLineRenderer - 1, pointStar[lengthOfLineRenderer - 1].position);
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class ep239_C1_ButtonAlpha : MonoBehaviour
{
    public ep239_C1_ButtonAlpha()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Each call cancels any pending fade and schedules a new one, so the button stays opaque until
    /// 0.3 s after the latest call and then drops to alpha 0.25.
    /// </summary>
    public virtual void Alpha100()
    {
        Color color = this.renderer.material.color;
        color.a = 1f;
        this.renderer.material.color = color;
        if (IsInvoking("Alpha64"))
        {
            CancelInvoke("Alpha64");
        }
        Invoke("Alpha64", 0.3f);
    }

    public virtual void Alpha64()
    {
        Color color = this.renderer.material.color;
        color.a = 0.25f;
        this.renderer.material.color = color;
    }

    public virtual void Main()
    {
    }
}
