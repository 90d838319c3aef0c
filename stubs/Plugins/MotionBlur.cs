// Stand-in for the MotionBlur image effect of Unity's Standard Assets: a camera component whose
// settings the scripts change; nothing is rendered here.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
	public bool extraBlur;
}
