/*
 * Each click, or each touch that ends or is cancelled, whose ray hits any collider within 100
 * units steps this object's y scale by scale, up or down, and tweens it there. Direction flips
 * when the step would pass maxScale or minScale. While the tween runs, OnUpdate sets head's y
 * scale to the reciprocal, and checkBox's collider stays off until OnComplete.
 */
using UnityEngine;
[System.Serializable]
public class ep207_test : MonoBehaviour
{
    public GameObject head;
    public float scale = 1.2f;
    public float minScale = 1.2f;
    public float maxScale = 1.2f;
    public GameObject checkBox;
    public Camera cam;
    public float speed = 0.5f;
    
    Ray ray;
    RaycastHit hit;
    bool bUp = true;
    float curScale;

    // Use this for initialization
    public void Start () {
        curScale = gameObject.transform.localScale.y;
	}
	
	/// <summary>
	/// Example: body y 2 sets head y 0.5; a near-zero body y is skipped to avoid dividing by zero.
	/// The local scale here shadows the public field.
	/// </summary>
	public void OnUpdate () {
        float bodyY = gameObject.transform.localScale.y;
        if (Mathf.Approximately(bodyY, 0f))
            return;
        float scale = 1 / bodyY;

        Vector3 tmpPos = head.transform.localScale;
        tmpPos.y = scale;
        head.transform.localScale = tmpPos;
	}

    public void OnComplete()
    {
        checkBox.collider.enabled = true;
    }

    public void Update()
    {        
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                {
                    ray = cam.ScreenPointToRay(Input.touches[0].position);

                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        // Taps are ignored while timeScale is 0.
                        if (Time.timeScale == 0)
                            return;

                        CheckProcess();
                    }
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                ray = cam.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (Time.timeScale == 0)
                        return;

                    CheckProcess();
                }
            }
        }
    }

    public void CheckProcess()
    {
        checkBox.collider.enabled = false;

        if (bUp)
            curScale = gameObject.transform.localScale.y + scale;
        else
            curScale = gameObject.transform.localScale.y - scale;

        // Example with scale 0.5, minScale 1, maxScale 2: going up from y 1.8 the trial 2.3 passes
        // 2, so direction flips and the target becomes 1.3.
        if (curScale > maxScale)
            bUp = false;
        else if (curScale < minScale)
            bUp = true;

        if (bUp)
        {
            curScale = gameObject.transform.localScale.y + scale;
            Debug.Log("===== plus scale : " + curScale);
        }
        else
        {
            curScale = gameObject.transform.localScale.y - scale;
            Debug.Log("===== minus scale : " + curScale);
        }

        iTween.ScaleTo(gameObject, iTween.Hash("y", curScale, "time", speed, "easetype", iTween.EaseType.easeOutBack, "onupdate", "OnUpdate", "onupdatetarget", gameObject, "oncomplete", "OnComplete", "oncompletetarget", gameObject));
    }
}
