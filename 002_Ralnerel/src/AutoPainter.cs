/*
 * Paints onto a copy of a panel texture wherever a guide pen points. SetGuideStart or SetHintStart
 * sets the colour and the pen. When the panel changes, CreatePaintPanel clones that panel's base
 * texture onto its renderer. While a session is on, Update casts a ray each frame from this
 * object's camera through the pen tip, and on a hit on the current panel PaintBrushCol blends the
 * panel's brush into the copy. SetGuideEnd or SetHintEnd marks the end; the next Update counts the
 * pixels whose alpha is above 0.6 into _count and closes the session.
 */
using UnityEngine;

public class AutoPainter : MonoBehaviour
{
	public GameObject[] 	objectToBePainted;						//the object that has the renderer our pixels are on
	public Texture2D[] 	baseTexture_Tex;					
	public Texture2D 		baseTexture_Tex_Used;						//the base pixels we have
	
	/// <summary>
	/// Scratch buffer holding one blended colour per brush pixel in row-major order; BrushInit
	/// sizes it to the current panel's brush width × height.
	/// </summary>
	private Color[] 		brushUV_Col;						
	public Texture2D[] 	brushTexture;							//the brush we are using
	
	
	public GameObject[] 	GuidePen;								//Active 할 Guid 펜 오브젝트....
	public GameObject		paintingSound;
	public GameObject		hitPanel;
	
	public bool			isShowCompleteImage = false;			//색칠이 완료된 모습을 보일지 않보일지 결정함....
	public GameObject[]	CompleteImages;							//색칠완료된 이미지가 붙여짐....
	
	public Vector3 		GuidePen_GapPosition = new Vector3(0, 0, 0);			//펜으로 색칠하는 기준 포인트(붓의 끝 position) 
	public Vector3 		GuidePen_BasicAngle = new Vector3(0, 0, 0);				//펜으로 평상시의 Angle이셋팅대는 값...
	public Vector3 		GuidePen_DrawAngle = new Vector3(0, 0, 0);				//펜으로 칠하기 시작할때 돌어가 있어야 하는 Angle 값...
	
	public Vector3		CompleteImages_GapPosition = new Vector3(0, 0, -0.4f);	//완성이미지가 수정될 간격....
	
	/// <summary>
	/// Starts at -1 so that it differs from any real panel, which makes the first SetGuideStart or
	/// SetHintStart always build a panel.
	/// </summary>
	public int			panelIndex = -1;
	
	/// <summary>
	/// Scales brush alpha in the blend; the start methods set it to 0.9, so even a fully opaque
	/// brush pixel keeps 10% of the colour underneath.
	/// </summary>
	public float 		brushOpacity = 0;	
	private Vector2	pixelUV_Tex;				
	public Color[]		colour;					    				//the colours we can paint with
	public int			colorIndex = 0;							//현 색칠 color
	public int			penIndex = 0;
	
	public bool 			paintable = false;							//is the painting ready
	public bool			GuideStart = false;
	public bool			GuideEnd = false;
	public bool			HintStart = false;
	public bool			HintEnd = false;
	
	private bool		proceed = false;								//can we paint or not
	
	private bool		areaCheck = false;
	
	private bool isMove;
	/// <summary>
	/// Running indices into brushUV_Col for PaintBrushCol's read and write passes; PaintBrushCol
	/// sets both back to 0 when it finishes.
	/// </summary>
	private int i;
	private int j;
	
	/// <summary>
	/// Count of pixels with alpha above 0.6, recounted by Update when a session ends; BrushInit
	/// zeroes it.
	/// </summary>
	public int _count = 0;
	public int _count_Max = 14000;
	
	public Vector2 Offset = new Vector2(0, 0);
	
	
	//--------------------------------------------------------------------------------
	void Start()
	{
		// Every session flag starts off, so Update paints nothing until a start method runs.
		paintable = false;
		GuideStart = false;
		GuideEnd = false;
		HintStart = false;
		HintEnd = false;
		isMove = false;
	}
	
	
	//--------------------------------------------------------------------------------
	public void CreatePaintPanel(int panel)
	{
		panelIndex = panel;
		
		baseTexture_Tex_Used = null;
		
		//원본 텍스쳐 copy 생성....
		baseTexture_Tex_Used = Instantiate(baseTexture_Tex[panelIndex], Vector3.zero, Quaternion.identity);
		
		// BrushInit must run after the clone exists because it reads the clone's size; it also
		// resizes the brush buffer to this panel's brush.
		BrushInit();
		
		if(baseTexture_Tex_Used != null)
		{
			// sharedMaterial is changed, so every renderer sharing this material shows the painted
			// copy.
			objectToBePainted[panelIndex].renderer.sharedMaterial.mainTexture = baseTexture_Tex_Used;
			proceed = true;
		}
		else
		{
			print("The Object That You Wanted To Paint On Does Not Have A Main Texture Applied. Please Add One.");
			proceed = false;	
		}
	}
	
	//--------------------------------------------------------------------------------
	public void AcitveGuidePen(bool isDrawing, bool isActive)
	{
		// Drawing uses GuidePen_DrawAngle and otherwise GuidePen_BasicAngle; the angle is set on
		// the pen chosen by penIndex before its active state changes.
		if(isDrawing)
			GuidePen[penIndex].transform.eulerAngles = GuidePen_DrawAngle;
		else
			GuidePen[penIndex].transform.eulerAngles = GuidePen_BasicAngle;
		
		GuidePen[penIndex].SetActive(isActive);
	}
	
	//--------------------------------------------------------------------------------
	public void SetGuideStart(int pen, int panel, int color)
	{
		ChangeColor(color);														//Gude 색칠 칼라 셋팅

		penIndex = pen;
		
		// The texture is cloned again only on a panel change, so starting again on the same panel
		// keeps the paint already applied.
		if(panelIndex != panel)
			CreatePaintPanel(panel);
		
		// Only the complete image whose index equals pen is shown, and every other one is hidden.
		if(isShowCompleteImage && CompleteImages != null)
		{
			for(int i = 0; i < CompleteImages.Length; i++)
			{
				if(i == pen)
					CompleteImages[i].SetActive(true);
				else
					CompleteImages[i].SetActive(false);
			}
		}
		
		brushOpacity = 0.9f;
		GuideStart = true;
		GuideEnd = false;
		ActivePaintingSound(true);
	}
	
	//--------------------------------------------------------------------------------
	public void SetGuideEnd(bool isActviePanel)
	{
		GuideEnd = true;
		ActivePaintingSound(false);
		// Each end moves the pen's complete image by CompleteImages_GapPosition, by default 0.4
		// units toward negative z, and repeated ends keep adding that offset.
		if(isShowCompleteImage)
			CompleteImages[penIndex].transform.position = CompleteImages[penIndex].transform.position + CompleteImages_GapPosition;
		// The pixel count and the clearing of the flags happen in Update on its next frame, not
		// here.
		objectToBePainted[panelIndex].SetActive(isActviePanel);
	}
		
	//--------------------------------------------------------------------------------
	public void SetHintStart(int pen, int panel, int color)
	{
		ChangeColor(color);														//Gude 색칠 칼라 셋팅
		
		penIndex = pen;
		
		if(panelIndex != panel)
			CreatePaintPanel(panel);
		
		brushOpacity = 0.9f;
		HintStart = true;
		HintEnd = false;
		ActivePaintingSound(true);
	}
	
	//--------------------------------------------------------------------------------
	public void SetHintEnd(bool isActviePanel)
	{
		// A hint has no complete image to move; its count also happens in Update.
		HintEnd = true;
		ActivePaintingSound(false);
		objectToBePainted[panelIndex].SetActive(isActviePanel);
	}
	
	//--------------------------------------------------------------------------------
	public void ActivePaintingSound(bool isActive)
	{
		if(paintingSound != null)
		{
			// The sound object is toggled only when its state differs, so repeated calls leave it
			// as it is.
			if(isActive)
			{
				if(!paintingSound.activeSelf)
					paintingSound.SetActive(isActive);
			}
			else
			{
				if(paintingSound.activeSelf)
					paintingSound.SetActive(isActive);
			}
		}
		else
			Debug.Log("ActivePaintingSound:: PaintSound is Null................");
	}
	//--------------------------------------------------------------------------------
	public void ChangeColor(int color)
	{
		// An index at or past colour.Length falls back to colour 0.
		if(color < colour.Length)
			colorIndex = color;
		else
		{
			Debug.Log("ChangeColor :: No Color....................");
			colorIndex = 0;
		}
	}
	
	//--------------------------------------------------------------------------------
	private void BrushInit()
	{
		brushUV_Col = null;
		brushUV_Col = new Color[brushTexture[panelIndex].width*brushTexture[panelIndex].height];
		
		_count = 0;
		Debug.Log("BrushInit :: brushTexture width=" + brushTexture[panelIndex].width + 
							" height=" + brushTexture[panelIndex].height + 
							" baseTexture_Tex_Used Width=" + baseTexture_Tex_Used.width + 
							" Height=" + baseTexture_Tex_Used.height);
	}
	
	//--------------------------------------------------------------------------------
	private void Update()
	{
		// The hint branch takes precedence: while HintStart is set, a guide session is not
		// processed.
		if(HintStart)
		{
			// Once the end flag is seen, the count runs once and the flags are cleared, yet this
			// frame still tries one more paint below.
			if(HintEnd)
			{
				_count = 0;
				for(int y = 0; y < baseTexture_Tex_Used.height; y++)
				{
					for(int x = 0; x < baseTexture_Tex_Used.width; x++)
					{
						// GetPixel is called for every pixel, so a 512×512 texture means 262,144
						// reads in that frame.
						if(baseTexture_Tex_Used.GetPixel(x, y).a > 0.6f)
							_count++;
					}
				}
				
				HintStart = false;
				HintEnd = false;
			}

			
			if(DetectGuideStartTex())
			{
				// The hit UV, already scaled to pixels, is truncated to ints and used as the brush
				// centre.
				PaintBrushCol((int)pixelUV_Tex.x, (int)pixelUV_Tex.y, brushTexture[panelIndex]);
			}
		}
		else if(GuideStart)
		{
			// Same count-and-close sequence as the hint branch, here for a guide session.
			if(GuideEnd)
			{
				_count = 0;
				for(int y = 0; y < baseTexture_Tex_Used.height; y++)
				{
					for(int x = 0; x < baseTexture_Tex_Used.width; x++)
					{
						if(baseTexture_Tex_Used.GetPixel(x, y).a > 0.6f)
							_count++;
					}
				}
				
				GuideStart = false;
				GuideEnd = false;
			}
			
			if(DetectGuideStartTex())
			{
				PaintBrushCol((int)pixelUV_Tex.x, (int)pixelUV_Tex.y, brushTexture[panelIndex]);
			}
		}
	}
	
	//--------------------------------------------------------------------------------
	private Vector3 SetBrushPoint(bool isHitToBrush, Vector3 posPen)
	{
		if(isHitToBrush)
		{
			// The pen tip is the pen position plus GuidePen_GapPosition; both branches apply the
			// same offset.
			posPen = posPen + GuidePen_GapPosition;
		}
		else
		{
			posPen = posPen + GuidePen_GapPosition;
		}
		
		return posPen;
	}
	
	//--------------------------------------------------------------------------------
	private void PaintBrushCol(int x, int y, Texture2D texture)
    { 
		if(!areaCheck)
		{
			//색칠할 pixel 정보 얻기
	        for(int _v = 0; _v < texture.height; _v++)
	        {
	            for(int _u = 0; _u < texture.width; _u++)
	            {
					// Blend per brush pixel is colour·a·opacity + base·(1 − a·opacity); with
					// opacity 0.9 and a = 0.5 that gives 0.45 of the paint colour plus 0.55 of the
					// existing pixel.
					brushUV_Col[i] = colour[colorIndex] * texture.GetPixel(_u, _v).a * brushOpacity +
									baseTexture_Tex_Used.GetPixel(x - texture.width / 2 + _u, y - texture.height / 2 + _v) * (1 - texture.GetPixel(_u, _v).a * brushOpacity);
					
		            i++;
				}
			}
		
			//색칠할 pixel 변경.....
	        for(int _v = 0; _v < texture.height; _v++)
	        {
	            for(int _u = 0; _u < texture.width; _u++)
	            {
					// The brush is centred on (x, y): a 32-pixel-wide brush at x = 100 covers
					// columns 84 to 115.
					int tex2d_x = x - texture.width / 2 + _u;
                    int tex2d_y = y + _v - texture.height / 2;
	
	                // Only pixels inside the texture are written; j advances for every brush pixel, so
	                // each write takes the colour blended for that pixel.
	                if(tex2d_x >= 0 && tex2d_x < baseTexture_Tex_Used.width && tex2d_y >= 0 && tex2d_y < baseTexture_Tex_Used.height)
					{
	                    baseTexture_Tex_Used.SetPixel(tex2d_x, tex2d_y, brushUV_Col[j]);
	                }
	                j++;
				}
			}
		}
		
        // Apply uploads the SetPixel changes so the panel shows the new paint.
        baseTexture_Tex_Used.Apply();
		areaCheck = false;
		
		// Resetting i and j readies the buffer indices for the next call.
		i = 0;
		j = 0;
    }
	
	//--------------------------------------------------------------------------------
	private bool DetectGuideStartTex()
	{
		RaycastHit hit;
        
        Vector3 posPen = SetBrushPoint(false,
										GuidePen[penIndex].transform.position);
		
		// Projecting the pen tip to the screen and casting this camera's ray through that point
		// makes the hit the panel surface seen behind the tip.
		Vector3 screenPostion = camera.WorldToScreenPoint(posPen) ;
        screenPostion.z = 0;
        
        Ray ray = camera.ScreenPointToRay(screenPostion);
        
        
        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            // Hits on any other object are ignored, so only the current panel is painted.
            if(hit.transform.gameObject == objectToBePainted[panelIndex])
            {
                hitPanel = hit.collider.gameObject;
                
                Debug.DrawLine(ray.origin, hit.point);
                
                if (baseTexture_Tex_Used == null)
                    return false;

                // textureCoord is a 0–1 UV; scaling it by the copy's size gives pixels, so (0.25,
                // 0.5) on a 512×512 texture becomes (128, 256).
                pixelUV_Tex = hit.textureCoord;
                pixelUV_Tex.x *= baseTexture_Tex_Used.width;
                pixelUV_Tex.y *= baseTexture_Tex_Used.height;
				
				return true;
			}
		}
		
		return false;
	}
}
