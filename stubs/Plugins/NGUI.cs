// Stand-in for the NGUI widgets the scripts touch (UILabel, UISlider, UIPanel, UITexture, UIGrid):
// components that hold the state the scripts set and read.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	float current;
	public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIGrid : MonoBehaviour
{
}
