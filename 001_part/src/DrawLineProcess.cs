/*
 * Draws a colored two-point line from a touched colored point to this object while it is dragged,
 * and reports a match when the drag reaches another object with the same name. Start adds and
 * configures a LineRenderer. While idle, a trigger entry picks the line color from the entered
 * object's name, makes that object the line start and turns on line mode, so Update redraws from
 * the start point to this object every frame. In line mode, entering a different object with the
 * same name records the match in gameController and hides both points of that color. It then calls
 * SuccessAction after 0.5 seconds, which ends line mode and hands over to gameController.
 * DefaultSetLine collapses the line onto this object.
 */
using UnityEngine;

[System.Serializable]
public class DrawLineProcess : MonoBehaviour {

	/// <summary>
	/// Each color array is read at indices 0 and 1, so it needs at least two entries, the two
	/// points of that color.
	/// </summary>
	public GameObject[] bluePoint;
	public GameObject[] pinkPoint;
	public GameObject[] redPoint;
	public GameObject[] yellowPoint;
	public GameController2 gameController;
	public GameObject line;
	
	public GameObject dragSound;
	
	Color colorBlue = Color.blue;
	Color colorPink = Color.magenta;
	Color colorRed = Color.red;
	Color colorYellow = Color.yellow;
	
	GameObject lineStartObject;
	GameObject lineEndObject;
	
	/// <summary>
	/// True from grabbing a start point until SuccessAction or DefaultSetLine runs; it selects
	/// which branch OnTriggerEnter takes.
	/// </summary>
	bool lineDrawMode = false;
	
	LineRenderer lineRenderer;
	

	// Use this for initialization
	public virtual void Start () {
		// Setup_LineRenderer must run first, because it adds the LineRenderer that this lookup
		// caches.
		Setup_LineRenderer();
		lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	if(lineDrawMode == true) Draw_Line();
	}
	
	public virtual void OnTriggerEnter ( Collider other  ){
		if(lineDrawMode == false)
		{
		
			var getName = other.gameObject.name.ToString();
		
			if(getName == "BluePoint")
			{
				lineRenderer.SetColors( colorBlue , colorBlue );
				lineStartObject = other.gameObject;
				
				
				// Until a match, the end is this moving object, so the line stretches to wherever
				// it is dragged.
				lineEndObject = gameObject;
				lineDrawMode = true;
				dragSound.SetActive(lineDrawMode);
				
				// Each new grab clears the success flag, so GameController2 treats a release
				// before any match as a failure.
				gameController.ReSetSuccessBoolean();
			}else if (getName == "PinkPoint")
			{
				lineRenderer.SetColors( colorPink , colorPink );
				lineStartObject = other.gameObject;
				
				lineEndObject = gameObject;
				lineDrawMode = true;
				dragSound.SetActive(lineDrawMode);
				
				gameController.ReSetSuccessBoolean();
				
			}else if (getName == "RedPoint")
			{
				
				lineRenderer.SetColors( colorRed , colorRed );
				lineStartObject = other.gameObject;
				
				lineEndObject = gameObject;
				lineDrawMode = true;
				dragSound.SetActive(lineDrawMode);
				
				gameController.ReSetSuccessBoolean();
				
			}else if (getName == "YellowPoint")
			{
				
				lineRenderer.SetColors( colorYellow , colorYellow );
				lineStartObject = other.gameObject;
				
				lineEndObject = gameObject;
				lineDrawMode = true;
				dragSound.SetActive(lineDrawMode);
				
			gameController.ReSetSuccessBoolean();
				
			}
		}else{
			
			var getStartObjectName = lineStartObject.name.ToString();
			
			// Any other object with the start point's name counts; the start point itself does not.
			if(other.gameObject != lineStartObject && System.String.Equals(getStartObjectName , other.gameObject.name.ToString() ))
			{
				
				// type must be the same an item
				lineEndObject = other.gameObject;
				
				//점박이 사라지도록 하기
				gameController.SuccessItemName(other.gameObject.name.ToString());
				gameController.SetSuccessBoolean();
				
				var getEndObjectName = other.gameObject.name.ToString();
				
			if(getEndObjectName == "BluePoint")
			{
				// Both points of the matched color are hidden at once, so that pair can't be
				// grabbed again.
				bluePoint[0].SetActive(false);
				bluePoint[1].SetActive(false);
			}else if(getEndObjectName == "PinkPoint")
			{
				pinkPoint[0].SetActive(false);
				pinkPoint[1].SetActive(false);
			}else if(getEndObjectName == "RedPoint")
			{
				redPoint[0].SetActive(false);
				redPoint[1].SetActive(false);
			}else if(getEndObjectName == "YellowPoint")
			{
				yellowPoint[0].SetActive(false);
				yellowPoint[1].SetActive(false);
			}
				
				// Line mode stays on during this 0.5 second delay, so the line keeps being drawn
				// to the matched point until SuccessAction resets it.
				Invoke("SuccessAction" , 0.5f);
				
				
			}
		}
		
	}
	
	public virtual void Draw_Line (){
		
		lineRenderer.SetPosition( 0 , lineStartObject.gameObject.transform.position);
		   
		lineRenderer.SetPosition( 1 , lineEndObject.gameObject.transform.position);
	}
	
	public virtual void Setup_LineRenderer (){
		
		
		var _lineRenderer = gameObject.AddComponent(typeof(LineRenderer)) as LineRenderer;
		_lineRenderer.material = new Material (Shader.Find("Particles/Additive"));
		_lineRenderer.SetColors( colorBlue , colorBlue );
		_lineRenderer.SetWidth(0.06f , 0.06f);
		// Two vertices: Draw_Line writes the start at index 0 and the end at index 1.
		_lineRenderer.SetVertexCount(2);
			
	}
	
	public virtual void SuccessAction (){
		
		lineDrawMode = false;
		dragSound.SetActive(lineDrawMode);
		// Clearing the start causes no trouble here, because line mode is already off and Update
		// no longer calls Draw_Line.
		lineStartObject = null;
		
		gameController.SuccessAction();
	}
	
	public virtual void DefaultSetLine (){
		lineDrawMode = false;
		dragSound.SetActive(lineDrawMode);
		
		// Pointing both ends at this object draws a zero-length line, which hides it while keeping
		// the renderer.
		lineStartObject = gameObject;
		lineEndObject = gameObject;
		Draw_Line();
	}
	
	public virtual void DeleteLine (){
		// The renderer was added to this object, so this destroys this object itself.
		Destroy(lineRenderer.gameObject);
	}
}
