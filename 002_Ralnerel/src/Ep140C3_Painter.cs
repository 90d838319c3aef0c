using UnityEngine;



public class Ep140C3_Painter : MonoBehaviour {
	
	public GameObject 	objectToBePainted;		// Object To Paint On (Create an empty game object outside of Unity)...
	
	public Texture2D 	baseTexture_Tex;			// The Base Texture Of The Object
	public Texture2D 	brushTexture; 			// The Texture Of The Brush
	
	public float 		brushOpacity;			// The Opacity Of The Brush

	public AudioSource 	dragSound;

	public Color[]		colour;

	public int			_count = 0;
	public int			draw_count = 0;

	public float		completeDrawPercent = 0.05f;
	
	public Vector2		Offset;
	
	private Color[] 	brushUV_Col;				// The Blended Brush Colours
	private Vector2 	pixelUV_Tex;			// The UV Coordinate Of The Pixel Detected
	
	private Texture2D 	targetTexture;			// The Texture That We Will Be Modifying
	
	private bool 		proceed;				// Can We Proceed To Paint?

	private bool		areaCheck;

	private int i = 0;
	private int j = 0;

	private int colorIndex;
	private bool paintable;
	
	private bool bPainting = false;

	void Start() {
		Init();
	}
	
	private void Init() {
		targetTexture = Instantiate(baseTexture_Tex, Vector3.zero, Quaternion.identity);		// Instantiate a copy of the texture as to not override the original (because Unity is dumb like that).
		
		// Reads brushTexture's size, so brushTexture must be assigned before Start even if
		// painting never proceeds.
		BrushInit ();

		if(targetTexture != null) {																	// Check If The Object Has The Required Texture...
			objectToBePainted.renderer.sharedMaterial.mainTexture = targetTexture;
			proceed = true;
		} else {
			print("The Object That You Wanted To Paint On Does Not Have A Main Texture Applied. Please Add One.");
			proceed = false;
			return;																				// End The Function If Texture Was Null...
		}
	}

	void Update() {

		// Painting and the drag sound are handled only between PainterStart and PainterStop.
		if(!paintable)
		{
			return;
		}

		// Recounts once per release rather than per stroke. Every pixel with alpha above 0.5
		// counts as coloured, and isPaintComplete compares against this total.
		if(Input.GetMouseButtonUp(0))
		{
			_count = 0;

			for(int i = 0; i < targetTexture.height ; i++) {
				for(int ii = 0; ii < targetTexture.width ; ii++) {
					if(targetTexture.GetPixel (ii,i).a > 0.5f)
					{
						_count++;
					}
				}
			}
		}
		
		if(proceed && brushTexture != null) {
			
			if(DetectPaintableTex())
			{
				PaintBrushCol((int) pixelUV_Tex.x, (int) pixelUV_Tex.y, brushTexture);
				
				bPainting = true;

				if(dragSound != null && !dragSound.isPlaying)
				{
					dragSound.Play();
				}
			}else{
				
				bPainting = false;
				
				if(dragSound != null )
				{
					dragSound.Stop();
				}
			}
		}
	}
	
	private void PaintBrushCol(int x, int y, Texture2D texture) {
	
		if(!areaCheck){
			
			// brushUV_Col is filled row by row through the field i. The loop's i is a local that
			// hides it.
			for(int i=0; i < texture.height ; i++) {
				for(int ii = 0; ii < texture.width ; ii++) {
					// The blend weight is brush alpha times brushOpacity: with alpha 1 and opacity
					// 0.6 the result is 60% brush colour and 40% existing pixel. Alpha is blended
					// too, so only opaque enough paint raises _count.
					brushUV_Col[this.i] = ( (colour[colorIndex] * texture.GetPixel (ii ,i).a) * brushOpacity) + ( (targetTexture.GetPixel (x - texture.width/2 + ii, y - texture.height/2 + i))*((1f-texture.GetPixel (ii ,i).a * brushOpacity)) );
					this.i++;
				}
			}
			
			// Pixels are written only when the whole brush lies inside the texture. A 32-pixel
			// brush on a 512-pixel texture needs x and y from 17 to 495, so strokes at the rim
			// leave no paint.
			if(x > texture.width/2 && x < targetTexture.width -texture.width/2 && y > texture.height/2 && y < targetTexture.height - texture.height/2){

				for(int i=0; i < texture.height ; i++) {
					for(int ii = 0; ii < texture.width ; ii++) {
					targetTexture.SetPixel(x - texture.width/2 + ii, y+i - texture.height/2, brushUV_Col[this.j]);
					this.j++;
				}
			}
				
		}
		
		}
		
		targetTexture.Apply();											// Apply The Pixel Modifications To The Texture
		
		// Both counters must return to zero. brushUV_Col holds exactly one brush of colours, so
		// carrying them into the next call would index past its end.
		areaCheck = false;
		i = 0;
		this.j = 0;
	}
	
	private void PaintBaseTextureAll()
	{
		for(int i = 0; i < targetTexture.height ; i++) {
			for(int ii = 0; ii < targetTexture.width ; ii++) {
				targetTexture.SetPixel (ii, i, colour[colorIndex]);
			}
		}
		
		targetTexture.Apply();
	}
	
	// Check if it's possible to paint on the object that has been hit by the Physics.Raycast...
	private bool DetectPaintableTex () {
		
		if(!Input.GetMouseButton(0)) {
			return false;
		}
		
		// Uses the Camera on this GameObject. Offset shifts the touch point in screen pixels
		// before the ray is cast.
		Ray Ray		= camera.ScreenPointToRay(new Vector3(Input.mousePosition.x + Offset.x, Input.mousePosition.y + Offset.y, Input.mousePosition.z));
		
		RaycastHit Hit;
		
		
		if(Physics.Raycast(Ray, out Hit, Mathf.Infinity)) {
			
			Debug.DrawLine(Ray.origin, Hit.point);
			
			if(targetTexture == null) {
				return false;
			}
			
			// Hit UV runs 0 to 1 and is scaled to pixels: (0.25, 0.5) on a 512x256 texture gives
			// (128, 128). Unity fills textureCoord only for MeshCollider hits.
			pixelUV_Tex				= Hit.textureCoord;
			pixelUV_Tex.x			*= targetTexture.width;
			pixelUV_Tex.y			*= targetTexture.height;
			return true;
		}
		return false;

	}

	void PainterStart()
	{
		paintable = true;
	}

	void PainterStop()
	{
		// Update returns early once not paintable, so the drag sound has to be stopped here.
		paintable = false;

		if(dragSound != null)
		{
			dragSound.Stop();
		}
	}

	// Init Brush Color Data...
	void BrushInit()
	{
		brushUV_Col = null;

		brushUV_Col = new Color[brushTexture.width * brushTexture.height];
	}

	void SetColor(int index)
	{
		// Must be a valid index into colour; it is not range-checked.
		colorIndex = index;
	}

	public bool isPainting()
	{
		return bPainting;
	}

	public bool isPaintComplete()
	{
		// The threshold uses the base texture's size: 512x512 at 0.05 needs 13108 counted pixels.
		if(_count >= baseTexture_Tex.width*baseTexture_Tex.height*completeDrawPercent)
		{
			return true;
		}

		return false;
	}
}
