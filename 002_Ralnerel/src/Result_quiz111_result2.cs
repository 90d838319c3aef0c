/*
 * Handlers for the result screen buttons. Each plays the click sound by activating its object.
 * GotoNextScene also marks the quiz as complete in PlayerPrefs before loading the "GoToStart"
 * scene.
 */
using UnityEngine;

public class Result_quiz111_result2 : MonoBehaviour
{
    public GameObject popupWindow;
    public GameObject clickSound;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void GotoNextScene()
    {
        clickSound.SetActive(true);
        PlayerPrefs.SetInt("Complete_quiz111", 1);
        Application.LoadLevel("GoToStart");
    }

    public void ViewPopup()
    {
        popupWindow.SetActive(true);
        clickSound.SetActive(true);
    }

    public void PopupClose()
    {
        popupWindow.SetActive(false);
        clickSound.SetActive(true);
    }
}
