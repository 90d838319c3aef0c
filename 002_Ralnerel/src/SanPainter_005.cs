using UnityEngine;

/// <summary>
/// Paints brush stamps into a runtime copy of baseTexture_Tex that is shown on objectToBePainted.
/// </summary>
public class SanPainter_005 : MonoBehaviour {
	
	/// 플레이어가 그림을 그릴수 있도록 특정한 물체에 Paint()를 추가하면
	/// 그 물체에 안에 포함된 Shader의 Texture를 복사하여,
	/// 붓모양으로 그림을 그릴 수 있도록 해 줌
	
	public GameController_005_C3_game GameController;
    // The Game Object That You Want To Paint On. It Must Contain A Renderer.
    public GameObject objectToBePainted;
	// The Texture That We Want To Essentially "copy" For Drawing.
	public Texture2D baseTexture_Tex;	
	// The Base Texture That We Will Zap When Clicking.
	public Texture2D baseTexture_Tex_Used;	
	// This Color Array Will Essentially Contain An Array Of All Of The Colors That Are In The Brush Texture.
	// It Will Be Applied To The Base Texture Texture Color Array.
	private Color[] brushUV_Col;
	public Texture2D brushTexture;	
	public GameObject GuidePen;
	// How Much We Want To See Of The Brush Color When Drawing.
	public float brushOpacity;
	// The UV Coordinate Of The Pixel That We Want To Paint.
	private Vector2 pixelUV_Tex;
	// The Color That I Want To Apply To The Surface.
	public Color colour;
	public bool paintable = false;
	public bool GuideStart = false;
	public bool GuideEnd = false;
	public bool HintStart = false;
	public bool HintEnd = false;
	private bool proceed = false;
    private bool areaCheck = false;
	private int i = 0;
    private int j = 0;
    public int _count = 0;
    public int draw_count = 0;
	public Vector2 Offset;

	
	private Vector3 lastMousePosition = Vector3.zero;
	private Vector3 currentMousePosition = Vector3.zero;
	
	void Start () {
		paintable = false;
		GuideStart = false;
		GuideEnd = false;
		HintStart = false;
		HintEnd = false;
		// objectToBePainted must already be assigned, because Start builds the panel at once.
		CreatePaintPanel ();
	}
	
	public void CreatePaintPanel()
	{
		baseTexture_Tex_Used = null;
		// A clone is made so strokes never alter the asset, and each panel starts unpainted.
		baseTexture_Tex_Used = Instantiate( baseTexture_Tex, Vector3.zero, Quaternion.identity );
		BrushInit ();
		// First We Need To Check If It Has A Texture So That It Can Grab It And Make Our Base Texture.
		if( baseTexture_Tex_Used != null )
		{
			// This sets sharedMaterial, so every renderer using that material shows the painted
			// copy.
			objectToBePainted.renderer.sharedMaterial.mainTexture = baseTexture_Tex_Used;
			proceed = true;
		}
		else
		{
			// If It Doesn't, Then Print That It Won't Work.
			print( "The Object That You Wanted To Paint On Does Not Have A Main Texture Applied. Please Add One." );
			proceed = false;
			return;
		}
	}

	private void BrushInit()
	{
		brushUV_Col = null;
		// One slot per brush pixel; PaintBrushCol fills it row by row.
		brushUV_Col = new Color[ brushTexture.width * brushTexture.height ];
        _count = 0;
	}
	void Update () 
	{
		// Hint replay has priority over the guide, and the guide over touch input. On their end
		// flags, pixels with alpha above 0.6 are added to _count, which only BrushInit resets.
		if (HintStart) {
			if (HintEnd) {
				for( int y = 0; y < baseTexture_Tex_Used.height; y++ )
				{	
					for( int x = 0; x < baseTexture_Tex_Used.width; x++ )
					{					
						if (baseTexture_Tex_Used.GetPixel(x,y).a > 0.6f)
							_count++;
					}
				}
				HintStart = false;
				HintEnd = false;
			}
			if( DetectGuideStartTex () )
			{
				PaintBrushCol( ( int )pixelUV_Tex.x, ( int )pixelUV_Tex.y, brushTexture );
			}
		}
		else if (GuideStart) {
			if(GuideEnd){
				for( int y = 0; y < baseTexture_Tex_Used.height; y++ )
				{	
					for( int x = 0; x < baseTexture_Tex_Used.width; x++ )
					{					
						if (baseTexture_Tex_Used.GetPixel(x,y).a > 0.6f)
							_count++;
					}
				}
				GuideStart = false;
				GuideEnd = false;
			}
			if( DetectGuideStartTex () )
			{
				PaintBrushCol( ( int )pixelUV_Tex.x, ( int )pixelUV_Tex.y, brushTexture );
			}
		} else {
			
			if( !paintable )
				return;
			
			if( !proceed )
				return;
	
			if( brushTexture == null )
				return;
			// Both positions are seeded on touch down, so the first drag frame moves the pen by
			// zero.
			if( TouchAndDrag.IsTouchDown() )
			{
				GameController.IsActiveEffectPen(true, 0.01f);
				lastMousePosition = TouchAndDrag.GetScreenPoint();
				currentMousePosition = TouchAndDrag.GetScreenPoint();
				RaycastHit hit;
				// Offset shifts the sampled point from the finger, in screen pixels.
				Ray ray = camera.ScreenPointToRay(new Vector3(TouchAndDrag.GetScreenPoint().x+Offset.x, TouchAndDrag.GetScreenPoint().y+Offset.y, TouchAndDrag.GetScreenPoint().z));
				if (Physics.Raycast(ray, out hit, Mathf.Infinity))
				{
					GuidePen.transform.position = hit.point;
					GameController.ActiveDrawSound(true);
				}
			}
			if (TouchAndDrag.IsTouchUp()) {
				for( int y = 0; y < baseTexture_Tex_Used.height; y++ )
				{	
					for( int x = 0; x < baseTexture_Tex_Used.width; x++ )
					{					
						if (baseTexture_Tex_Used.GetPixel(x,y).a > 0.6f)
							_count++;
					}
				}
				GameController.IsActiveEffectPen(false, 0.1f);
				GameController.ActiveDrawSound(false);
			}
			if( DetectPaintableTex () )
			{
				PaintBrushCol( ( int )pixelUV_Tex.x, ( int )pixelUV_Tex.y, brushTexture );
			}
		}   
	}

	private void PaintBrushCol( int x, int y, Texture2D texture )
	{
        if(!areaCheck)
        {
			for( int i2 = 0; i2 < texture.height; i2++ )
			{	
				for( int i3 = 0; i3 < texture.width; i3++ )
				{	
					// Brush alpha times opacity weights the colour against the existing pixel.
					// With alpha 1 and opacity 0.5, the result is half colour and half base. The
					// stamp is centred on (x, y).
					brushUV_Col[ i ] = colour * texture.GetPixel(i3, i2 ).a * brushOpacity + baseTexture_Tex_Used.GetPixel( x - texture.width / 2 + i3, y - texture.height / 2 + i2 ) * ( 1.0f - texture.GetPixel(i3, i2 ).a * brushOpacity);
					i++;
				}
			}
			for( int i2 = 0; i2 < texture.height; i2++ )
			{	
				for( int i3 = 0; i3 < texture.width; i3++ )
				{	
					baseTexture_Tex_Used.SetPixel( x - texture.width / 2 + i3, y + i2 - texture.height / 2, brushUV_Col[ j ] );
					j++;
				}
			}
        }
		// Apply uploads the edited pixels once per stamp.
		baseTexture_Tex_Used.Apply();
        areaCheck = false;
		i = 0;
        j = 0;
	}
				
	private void PaintBaseTextureAll()
	{
		for( int y = 0; y < baseTexture_Tex_Used.height; y++ )
		{	
			for( int x = 0; x < baseTexture_Tex_Used.width; x++ )
			{					
				baseTexture_Tex_Used.SetPixel( x, y, colour );
			}
		}			
		baseTexture_Tex_Used.Apply();
	}

	private bool DetectPaintableTex()
	{
		if( !TouchAndDrag.IsTouchDrag() )
			return false;
		
		// The pen moves by the world-space offset between the last two screen points, measured at
		// the pen's depth. The new point is read afterwards, so the pen trails one frame behind.
		GuidePen.transform.position += (camera.ScreenToWorldPoint(new Vector3(currentMousePosition.x, currentMousePosition.y, camera.WorldToScreenPoint(GuidePen.transform.position).z)) - camera.ScreenToWorldPoint(new Vector3(lastMousePosition.x, lastMousePosition.y, camera.WorldToScreenPoint(GuidePen.transform.position).z)));
		lastMousePosition = currentMousePosition;
		currentMousePosition = TouchAndDrag.GetScreenPoint();
		RaycastHit hit;
		Ray ray = camera.ScreenPointToRay(new Vector3(TouchAndDrag.GetScreenPoint().x+Offset.x, TouchAndDrag.GetScreenPoint().y+Offset.y, TouchAndDrag.GetScreenPoint().z));
		if( Physics.Raycast( ray ,out hit ,Mathf.Infinity ) )
		{
			Debug.DrawLine( ray.origin, hit.point );
			if( baseTexture_Tex_Used == null )
			{
				return false;
			}
			// textureCoord is meaningful only for a MeshCollider hit; other colliders give (0,0).
			// UV 0.5 on a 512-wide texture gives pixel 256.
			pixelUV_Tex = hit.textureCoord;					
			pixelUV_Tex.x *= baseTexture_Tex_Used.width;      
			pixelUV_Tex.y *= baseTexture_Tex_Used.height;
			
			// Each painted frame resets the controller's idle timer and hides the hand hint.
			GameController.IsActiveTouchWait(false);
			
			return true;
		}
		return false;
	}

	private bool DetectGuideStartTex()
	{
		RaycastHit hit;
		
		// Guide and hint strokes are stamped under GuidePen's screen position, whatever moves it.
		Vector3 touchPoint = camera.WorldToScreenPoint(GuidePen.transform.position);
		touchPoint.z = 0;
		Ray ray = camera.ScreenPointToRay( touchPoint );
		if( Physics.Raycast( ray ,out hit ,Mathf.Infinity ) )
		{
			Debug.DrawLine( ray.origin, hit.point );
			if( baseTexture_Tex_Used == null )
			{
				return false;
			}
			pixelUV_Tex = hit.textureCoord;					
			pixelUV_Tex.x *= baseTexture_Tex_Used.width;      
			pixelUV_Tex.y *= baseTexture_Tex_Used.height;
			
			return true;
		}
		return false;
	}
}
