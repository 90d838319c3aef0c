/*
 * Holds serializable brush settings: width starts at 1, spacing at 10, hardness at zero.
 */
using UnityEngine;

[System.Serializable]
public class BrushTool_204 {
    public float width = 1;
    public float hardness;
    public float spacing = 10;
}
