/*
 * Drives one selectable card: a click passes the card's GameObject to the question manager and
 * shows an optional touch reaction, and iTween moves the card between a base and an active
 * position and scales it. ScaleUp and ScaleNormal name each other as oncomplete callbacks, so
 * calling either starts an endless pulse of 0.3 s legs between the captured scale and 1.08 times
 * it. The Fix variants stop the object's tweens, which breaks that loop, and settle on one size.
 */
using UnityEngine;

public class Card_with111 : ObjectBaseClass_with111 {
    public QuestionManager_with111 qm;
    public GameObject checkUI;
    public GameObject touchReaction;

    private Vector3 defaultScale;

    // Use this for initialization
    void Awake()
    {
        // Captured once before any tween runs, so every scale target stays relative to the prefab
        // size and never compounds, e.g. (2,2,2) pulses to (2.16,2.16,2.16).
        defaultScale = this.transform.localScale;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void Init()
    {
        checkUI.SetActive(false);
    }

    void OnMouseDown()
    {
        qm.SelecedCard(this.gameObject);
        if (touchReaction != null)
        {
            touchReaction.SetActive(true);
        }
    }

    public void ShowCheckUI(bool b)
    {
        checkUI.SetActive(b);
    }

    public override void MoveToBasePos()
    {
        // On arrival iTween calls Init on this card, which hides checkUI.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", this.BasePos.transform.position, "time", 0.3f,
            "easeType", iTween.EaseType.linear, "oncomplete", "Init", "oncompletetarget", this.gameObject));
    }

    public override void MoveToActivePos(Transform targetPos)
    {
        iTween.MoveTo(this.gameObject, targetPos.transform.position, 0.3f);
    }
    public void ScaleUp()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", defaultScale.x * 1.08f, "y", defaultScale.y * 1.08f, "z", defaultScale.z * 1.08f, "time", 0.3,
            "delay", 0, "easetype", "linear", "oncomplete", "ScaleNormal", "oncompletetarget", this.gameObject));
    }

    public void ScaleUpFix()
    {
        print("==ScaleUpFix==");
        iTween.Stop(this.gameObject);
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", defaultScale.x * 1.08f, "y", defaultScale.y * 1.08f, "z", defaultScale.z * 1.08f, "time", 0.3,
            "delay", 0, "easetype", "linear"));
    }

    public void ScaleNormal()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", defaultScale.x, "y", defaultScale.y, "z", defaultScale.z, "time", 0.3,
            "delay", 0, "easetype", "linear", "oncomplete", "ScaleUp", "oncompletetarget", this.gameObject));
    }

    public void ScaleNormalFix()
    {
        print("==ScaleNormalFix==");
        iTween.Stop(this.gameObject);
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", defaultScale.x, "y", defaultScale.y, "z", defaultScale.z, "time", 0.3,
            "delay", 0, "easetype", "linear"));
    }
}
