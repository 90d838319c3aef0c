/*
 * The result screen reads the success count saved during the quiz. It places the gauge bar
 * horizontally to match and writes the "n/5" text and a score of 20 points per success.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuageManager_quiz111_result : MonoBehaviour
{
    public GameObject bar;
    public Text guageText;
    public Text scoreText;
    private int successNumber;
    // Use this for initialization
    void Start()
    {
        successNumber = PlayerPrefs.GetInt("SuccessCount_quiz111");
        SetSuage();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SetSuage()
    {
        float f = -303.0f;
        // The bar moves in steps of 121.2 from -303 at zero up to 303 at five. For example, 3
        // successes give an x of 60.6, "3/5" and "60". A count outside 0–5 leaves both texts
        // unchanged and the bar at -303.
        switch (successNumber)
        {
            case 0:
                f = -303.0f;
                guageText.GetComponent<Text>().text = "0/5";
                scoreText.GetComponent<Text>().text = "0";
                break;
            case 1:
                f = -181.8f;
                guageText.GetComponent<Text>().text = "1/5";
                scoreText.GetComponent<Text>().text = "20";
                break;
            case 2:
                f = -60.6f;
                guageText.GetComponent<Text>().text = "2/5";
                scoreText.GetComponent<Text>().text = "40";
                break;
            case 3:
                f = 60.6f;
                guageText.GetComponent<Text>().text = "3/5";
                scoreText.GetComponent<Text>().text = "60";
                break;
            case 4:
                f = 181.8f;
                guageText.GetComponent<Text>().text = "4/5";
                scoreText.GetComponent<Text>().text = "80";
                break;
            case 5:
                f = 303.0f;
                guageText.GetComponent<Text>().text = "5/5";
                scoreText.GetComponent<Text>().text = "100";
                break;

        }
        // Only x changes; y is always set to 0 on the anchored position.
        bar.GetComponent<RectTransform>().anchoredPosition = new Vector2(f, 0);
    }
}
