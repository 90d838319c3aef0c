/*
 * Paints onto a copy of a base texture that is made at run time and shown on the target object's
 * material. CreatePaintPanel makes the copy and assigns it; the game controller calls it again
 * after changing objectToBePainted and colour. While paintable and the left button is held,
 * DetectPaintableTex turns a raycast hit into pixel coordinates, and PaintBrushCol blends the
 * brush into the texture there. On each release, Update counts the pixels whose alpha is above 0.6
 * into _count.
 */
using UnityEngine; 

public class SanPainter_e105 : MonoBehaviour {  

	public GameObject objectToBePainted; 
	public Texture2D baseTexture_Tex; 
	
	private Texture2D baseTexture_Tex_Used; 
	
	private Color[] brushUV_Col; 
	
	public Texture2D brushTexture; 
	public float brushOpacity; 
	
	private Vector2 pixelUV_Tex; 
	
	public Color colour; 
	
	public bool paintable; 
	private bool proceed; 
	
	private bool areaCheck; 
	  
	int i; 
	int j; 
	
	public int _count; 
	public int draw_count;

	public Vector2 Offset;

	void Start () 
	{ 
		CreatePaintPanel ();
	}
	
	// Object Paint Panel
	public void CreatePaintPanel() {
		baseTexture_Tex_Used = null; 
		// The painting changes only this copy, so baseTexture_Tex stays unchanged.
		baseTexture_Tex_Used = Instantiate(baseTexture_Tex, Vector3.zero, Quaternion.identity); 
		
		BrushInit(); 

		if(baseTexture_Tex_Used != null) 
		{ 		 
			// Assigning to sharedMaterial changes every renderer that uses the same material.
			objectToBePainted.renderer.sharedMaterial.mainTexture = baseTexture_Tex_Used; 
			proceed = true; 
		} 
		else
		{ 
			print ("The Object That You Wanted To Paint On Does Not Have A Main Texture Applied. Please Add One.");proceed = false;return; 
		} 
	}

	void BrushInit() 
	{ 
		brushUV_Col=null; 
		// Holds one blended colour per brush pixel, filled row by row.
		brushUV_Col = new Color[brushTexture.width*brushTexture.height]; 
	} 

	void Update()

	{ 
		if (Input.GetMouseButtonUp (0)) {
			// This runs before the paintable checks, and _count is never reset here, so it grows
			// with every release; for example, a 64x64 texture whose pixels are all opaque adds
			// 4096 each time.
			for (int y = 0; y < baseTexture_Tex_Used.height; y++) {
				for (int x = 0; x < baseTexture_Tex_Used.width; x++) {
					if (baseTexture_Tex_Used.GetPixel (x, y).a > 0.6f) {
						_count++;
					}
				}
			}
		}
		if(!paintable)return; 
		if(!proceed)return; 		
		if(brushTexture == null)return; 
		
		if(DetectPaintableTex()) // do it only if left mouse is held down over an paintable object 
		{ 
			PaintBrushCol((int)pixelUV_Tex.x,(int)pixelUV_Tex.y,brushTexture); 
		} 
		
	} 
	
	void PaintBrushCol(int x,int y,Texture2D texture) 
	{ 
		if(!areaCheck) 
		{ 
			// The brush is centred on (x, y) by shifting it half its width and height. Each pixel
			// becomes the colour weighted by brush alpha times opacity plus the old pixel weighted
			// by what remains; with alpha 1 and opacity 0.5, that is half colour and half the old
			// pixel.
			for(int h=0;h<texture.height;h++) 
			{ 
				for(int w=0;w<texture.width;w++) 
				{ 
					//change Color 
					brushUV_Col[i]=(colour)*texture.GetPixel(w,h).a*brushOpacity +( baseTexture_Tex_Used.GetPixel(x - (texture.width/2) + w , y - (texture.height/2) + h )  *( 1-(texture.GetPixel(w,h).a * brushOpacity)) ); 
					i++; 
				} 
			} 
			// Writes the buffer back in the same row order it was filled, using j as the index.
			for(int h=0;h<texture.height;h++) 
			{ 
				for(int w=0;w<texture.width;w++) 
				{ 
					baseTexture_Tex_Used.SetPixel(x - (texture.width/2) + w , y+h - (texture.height/2) , brushUV_Col[j]); 
					j++; 
				} 
			} 
		} 
		// Apply uploads the changed pixels so the renderer shows them.
		baseTexture_Tex_Used.Apply(); 
		areaCheck=false; 
		// i and j are fields, so they must be set back to zero before the next stamp.
		i=0; 
		j=0; 
	} 
	
	void PaintBaseTextureAll()
	{ 
		for(int y=0;y<baseTexture_Tex_Used.height;y++)
		{ 
			for(int x=0;x<baseTexture_Tex_Used.width;x++)
			{ 
				baseTexture_Tex_Used.SetPixel(x , y , colour); 
			} 
		} 
		baseTexture_Tex_Used.Apply(); 
	} 
	
	bool DetectPaintableTex() 
	{ 
		if(!Input.GetMouseButton(0))return false;//if left mouse button is not being held down this frame 
		RaycastHit hit; 
		
		// camera is the Camera on this GameObject, and Offset shifts the screen point before the
		// ray is cast.
		Ray ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x + Offset.x, Input.mousePosition.y + Offset.y, Input.mousePosition.z));
		
		if (Physics.Raycast(ray, out hit,Mathf.Infinity ))//raycast 
		{ 
			Debug.DrawLine(ray.origin,hit.point); 
			if(baseTexture_Tex_Used==null)return false; 
			// The UV in the 0 to 1 range is scaled to pixels; for example, (0.5, 0.25) on a
			// 256x256 texture gives (128, 64).
			pixelUV_Tex=hit.textureCoord; 
			pixelUV_Tex.x*=baseTexture_Tex_Used.width; 
			pixelUV_Tex.y*=baseTexture_Tex_Used.height; 
			return true; 
		} 
		else
		{ 
			return false; 
		} 
	} 
}
