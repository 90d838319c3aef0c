/*
 * Moves a fishing rod sideways while the left mouse button is held over one of two on-screen
 * buttons, and sends the rod down when the button is held anywhere else. Update tracks the held
 * state from press and release events. Each held frame, CheckProcess raycasts from the camera to
 * pick a direction, and Update turns it into a Move distance or an AutoMoveDown call on the rod's
 * ep205C2_FishingRod component.
 */
using UnityEngine;

public class ep205C2_ButtonManager : MonoBehaviour
{
    public Camera cam;
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject rodButton;
    public float speed;
    public AudioSource soundButtonClick;
    private Ray ray;
    private RaycastHit hit;
    private bool bMouseDown = false;
    private float limitTime;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The click sound plays on each press unless it is still playing, so rapid clicks
            // don't restart it.
            if(!soundButtonClick.isPlaying)
                soundButtonClick.Play();
            bMouseDown = true;
        }
        else if (Input.GetMouseButtonUp(0))
            bMouseDown = false;

        if(bMouseDown && Time.timeScale != 0.0f)
        {
            // CheckProcess returns -1 for the left button, 1 for the right button and 0 for
            // anything else. Paused frames (time scale 0) do not get here.
            int inputValue = CheckProcess();

            // The sign of inputValue sets the direction. For example, speed 5 over a 0.02-second
            // frame gives a step of 0.1 units.
            float distance = inputValue * Time.deltaTime * speed;
            if(inputValue == 0)
            {
                rodButton.GetComponent<ep205C2_FishingRod>().AutoMoveDown();
            }
            else
                rodButton.GetComponent<ep205C2_FishingRod>().Move(distance);
        }
    }

    int CheckProcess()
    {
        ray = cam.ScreenPointToRay(Input.mousePosition);
        // Only hits within 1000 units count. A miss falls through to 0, which Update treats as a
        // drop.
        if (Physics.Raycast(ray, out hit, 1000.0f))
        {
            if (Time.timeScale == 0.0f) return 0; 
            GameObject obj = hit.transform.gameObject;
            if (obj == leftButton)
                return -1;
            else if (obj == rightButton)
            {
                return 1;
            }
        }
        return 0;
    }
}
