/*
 * Fades a renderer's material in and out, then hands over to the next cutscene. On Awake and on
 * each enable, alpha resets to minAlphaValue and fade-in starts. Update raises alpha by speed per
 * second until maxAlphaValue; then TimeCheck waits delayTime, activates nextCutscene and starts
 * the fade-out back to the minimum. r, g and b stay at initColor throughout.
 */
using System.Collections;
using UnityEngine;

public class ep207C0_Remind_LoadCutscene : MonoBehaviour
{
    public Color initColor = Color.white;
    public GameObject nextCutscene;
    public GameObject background;
    public float minAlphaValue;
    public float maxAlphaValue;
    public float speed = 1;
    public float delayTime = 1;
    private bool bFadeInMode = false;
    private bool bFadeOutMode = false;
    private float r, g, b, a;

	// Awake, not Start: OnEnable runs before Start and needs background and the colour set.
	void Awake () 
    {
        // With no background set, the fade applies to this object's own renderer.
        if (background == null)
            background = this.gameObject;
        r = initColor.r;
        g = initColor.g;
        b = initColor.b;
        a = minAlphaValue;
        background.renderer.material.color = new Color(r, g, b, a);
        bFadeInMode = true;
    }

    void OnEnable()
    {
        a = minAlphaValue;
        background.renderer.material.color = new Color(r, g, b, a);
        bFadeInMode = true;
    }

    void Update () 
    {
        if (bFadeInMode)
        {
            // With speed 1, a fade from alpha 0 to 1 takes about one second.
            a += Time.deltaTime * speed;
            background.renderer.material.color = new Color(r, g, b, a);
            if (a >= maxAlphaValue)
            {
                // Alpha is clamped to the limit, so a frame that overshoots doesn't leave it past
                // maxAlphaValue.
                a = maxAlphaValue;
                bFadeInMode = false;
                background.renderer.material.color = new Color(r, g, b, a);
                StartCoroutine("TimeCheck");
            }
        }
        if (bFadeOutMode)
        {
            a -= Time.deltaTime * speed;
            background.renderer.material.color = new Color(r, g, b, a);
            if (a <= minAlphaValue)
            {
                a = minAlphaValue;
                bFadeOutMode = false;
                background.renderer.material.color = new Color(r, g, b, a);
            }
        }
    }

    IEnumerator TimeCheck()
    {
        yield return new WaitForSeconds(delayTime);
        if (nextCutscene != null)
        {
            // The next cutscene is activated before the fade-out starts, so it is already active
            // while this one fades.
            nextCutscene.SetActive(true);
        }
        bFadeOutMode = true;
    }
}
