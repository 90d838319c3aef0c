/*
 * Pulses the target's material between grey levels min and max, stepping by speed on each
 * fixed-timestep tick. It starts at max and falls first, because direction defaults to false.
 */
using System;

using UnityEngine;

[Serializable]
public class RGBA_Animation_glow : MonoBehaviour
{
    public GameObject targetObject;
    public float speed;
    public float min;
    public float max;
    private float colorValue;
    private float frameSpeed;
    private bool direction;
	public RGBA_Animation_glow()
    {
        speed = 0.010f;
        max = 1;
    }
	// Use this for initialization
    public void Start()
    {
        colorValue = max;
    }
    public void FixedUpdate()
    {
        if (targetObject)
            Action();
    }
    public void Action()
    {
        if (direction)
        {
            colorValue += speed;
            // Clamping at each bound before reversing keeps the value in range. With min 0, max 1
            // and speed 0.01, a full cycle takes about 200 ticks.
            if (colorValue >= max)
            {
                direction = false;
                colorValue = max;
            }
        }
        else
        {
            colorValue -= speed;
            if (colorValue <= min)
            {
                direction = true;
                colorValue = min;
            }
        }
        targetObject.transform.renderer.material.color = new Color(colorValue, colorValue, colorValue, 1);
    }
}
