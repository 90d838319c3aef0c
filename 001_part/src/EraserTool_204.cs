/*
 * Holds serializable eraser settings, with width and hardness both starting at 1.
 */
using UnityEngine;

[System.Serializable]
public class EraserTool_204 {
    public float width = 1;
    public float hardness = 1;
}
