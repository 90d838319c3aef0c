/*
 * Once at start, picks an x position from the screen's height-to-width ratio and writes it to the
 * world x of every alignmentObject. Ratios near 0.75 use resolution_4x3, near 0.625
 * resolution_16x10, near 0.5625 resolution_16x9, and anything else resolution_Default.
 */
using UnityEngine;

[System.Serializable]
public class RightAlignment_BloomingLIB : MonoBehaviour {
	public float resolution_Default;
	public float resolution_4x3;
	public float resolution_16x10;
	public float resolution_16x9;

    public GameObject[] alignmentObject;

	private float setYpos;
	
	//Use this for initialization
	public virtual void Start () {
		float width = Screen.width;
	    float height = Screen.height;
	    // E.g. 1920x1080 gives 0.5625, inside the 16x9 band; a portrait screen gives a ratio above
	    // 1 and falls to the default.
	    float screenRatio = height / width;

		if( (0.74f <= screenRatio) && (screenRatio <= 0.76f))
		{
			setYpos = resolution_4x3;
		}
		else if( (0.624f <= screenRatio) && (screenRatio <= 0.626f))
		{
			setYpos = resolution_16x10;
		}
		else if( (0.561f <= screenRatio) && (screenRatio <= 0.563f))
		{
			setYpos = resolution_16x9;
		}		
		else
		{
			setYpos = resolution_Default;
		}

		for(int i = 0, ui = alignmentObject.Length; i < ui; i++) {
			Vector3 setPos = alignmentObject[i].transform.position;
			// setYpos is written to x only; y and z keep their current values.
			setPos.x = setYpos;
			alignmentObject[i].transform.position = setPos;
		}
	}
	
	//Update is called once per frame
	public virtual void Update () {
	
	}
}
