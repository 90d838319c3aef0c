/*
 * Holds serializable stroke settings: an on/off flag, off by default, and width 1.
 */
using UnityEngine;

[System.Serializable]
public class Stroke_204 {
    public bool enabled;
    public float width = 1;
}
