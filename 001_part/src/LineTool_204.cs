/*
 * Holds a single serializable line width setting that starts at 1.
 */
using UnityEngine;

[System.Serializable]
public class LineTool_204 {
    public float width = 1;
}
