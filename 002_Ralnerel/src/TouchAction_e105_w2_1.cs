/*
 * Lets the player touch a panel's stars while the painter is active; each star in targetPoints
 * counts once. The panel's round index comes from its object name. When every star has been hit,
 * it reports the round to the game controller and turns painting off. Holding the button also
 * restarts the controller's idle timer.
 */
using UnityEngine;

public class TouchAction_e105_w2_1 : MonoBehaviour {


	public Camera cam;
	public SanPainter_e105 painter = null;
	public GameController_e105_w2_game GameController = null;
		
	public GameObject[] targetPoints;

	private RaycastHit[] hits;
	private bool isSuccess = false;
	private int successCount = 0;
	private int targetIndex = 0;

	void Start () 
	{
		isSuccess = false;
		
		successCount = 0;
		
		// The second part of the name is a 1-based round number; for example, a name ending in _2
		// gives targetIndex 1 and leads to Success02.
		string[] arr = this.name.Split('_');
		
		if (arr[1] != null && arr[1] != string.Empty)
		{
			targetIndex = int.Parse(arr[1]) - 1;
		}
	}

	void Update () 
	{
		if (painter.paintable == true) {
			CheckInput ();
		}
	}
		
	private void CheckInput() 
	{	
		if (isSuccess == false) {

			if(Time.timeScale == 0f)
				return;
			if (Input.GetMouseButtonDown (0)) {
				Debug.Log ("UiTouchAction :: Button Down!!");
			}
			if (Input.GetMouseButton (0)) {
				Ray ray = cam.ScreenPointToRay (Input.mousePosition);
				// RaycastAll returns every hit within 100 units, so stars are found even when
				// other colliders are in front of them.
				hits = Physics.RaycastAll (ray, 100f);
				GameController.ResetWaitTime();
				
				for (int i=0; i < hits.Length; i++) {
					
					// select touch target
					
					if (hits [i].transform.gameObject.CompareTag ("TargetPoint")) {
						for (int j=0; j < targetPoints.Length; j++) {
							if (hits [i].transform.gameObject == targetPoints [j]) {
								GameController.sndTouchStar.Play();
								(targetPoints [j].GetComponent<BoxCollider> ()).enabled = false;
								targetPoints [j].animation.Play ("star_rotate_01");
								if ((successCount += 1) == targetPoints.Length) {
									Debug.Log ("All Successed~~~~~~~~~~");
									GameController.SuccessTarget(targetIndex);
									isSuccess = true;
									painter.paintable = false;
								}
							}
						}
					}
				}
			}
		
		}
	}
}
