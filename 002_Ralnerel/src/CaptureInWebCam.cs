/*
 * Shows a live webcam feed on monitorQuad. After the on-screen camera button is pressed, it waits
 * delayTime, captures the rendered frame into a texture, shows it on picQuad, stops the webcam and
 * deactivates this object. The button press, the TimeCheck coroutine and TakeSnapShot hand off to
 * each other through the bActionStart flag.
 */
using UnityEngine;
using System.Collections;


public class CaptureInWebCam : MonoBehaviour 
{
	
	protected float textureWidth;
	protected float textureHeight;
	
	protected WebCamTexture webCamTexture;
	
	
	public Camera cam;
	public GameObject monitorQuad;
	public GameObject picQuad;
	public GameObject btn_Camera;
	
	public float delayTime;
	
	private bool bActionStart = false;
	
	// Use this for initialization
	void Start () 
	{
		textureWidth = cam.pixelWidth;
		textureHeight = cam.pixelHeight;
		
		bool isFacingFront = true;
		// The first front-facing device is taken; if there is none, the last device in the list is
		// used. The texture requests the camera's pixel size at 30 fps.
		for (int i = 0; i < WebCamTexture.devices.Length; i++) 
		{
			if (WebCamTexture.devices[i].isFrontFacing) 
			{
				webCamTexture = new WebCamTexture (WebCamTexture.devices[i].name, (int)textureWidth, (int)textureHeight, 30);
				isFacingFront = true;
				break;
			} 
			else 
			{
				webCamTexture = new WebCamTexture (WebCamTexture.devices[i].name, (int)textureWidth, (int)textureHeight, 30);
				isFacingFront = false;
			}
		}

		webCamTexture.Play ();
		monitorQuad.renderer.material.mainTexture = webCamTexture;
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButton(0)) 
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);

			RaycastHit hit = new RaycastHit();
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.transform.gameObject == btn_Camera)
				{
					ActionStart();
				}
			}
		}	
		
	}
	
	
	IEnumerator TimeCheck()
	{
		while(true)
		{
			if(bActionStart)
			{
				yield return new WaitForSeconds(delayTime);
				
				StartCoroutine("TakeSnapShot");
				
				bActionStart = false;
				
			}
			
			yield return null;
		}
	}
	
	private void ActionStart()
	{
		// Hiding the button also removes its collider from raycasts, so holding the mouse down
		// cannot restart the countdown.
		btn_Camera.SetActive(false);
		
		bActionStart = true;
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	

	
		
	IEnumerator TakeSnapShot ()
	{
		yield return new WaitForEndOfFrame();
		
		
		cam.Render();

		int width = Mathf.FloorToInt(textureWidth);
		int height = Mathf.FloorToInt(textureHeight);
		
		Texture2D destTex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// ReadPixels copies width by height pixels from the active render target, starting at its
		// bottom-left corner. Encoding to JPG and loading the bytes back applies JPG compression
		// to the shown picture.
		destTex.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
		destTex.Apply();
		
		byte[] jpgBytes = destTex.EncodeToJPG();
		
		destTex.LoadImage(jpgBytes);
		
		
		monitorQuad.SetActive(false);
		picQuad.SetActive(true);
		
		
		picQuad.renderer.material.mainTexture= destTex;
		
		yield return new WaitForSeconds(0.5f);
		
		
		webCamTexture.Stop();
		
		this.gameObject.SetActive(false);
		
		
	}
}
