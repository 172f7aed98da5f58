/*
 * Counts down allTime seconds once isStartTime is set, showing whole seconds rounded up (12.3
 * shows 13s) and swapping the fill sprite for the last 5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeHint : MonoBehaviour
{
    private Text leftTimeText;
    private Image filled;
    public float leftTime;
    public float allTime = 30;
    GameObject main;
    public bool isStartTime;
    public Sprite leftTenImage;

    void Start()
    {
        main = transform.Find("Main").gameObject;

        leftTimeText = main.transform.Find("Text").GetComponent<Text>();

        filled = main.transform.Find("Filled").GetComponent<Image>();
        leftTimeText.text = allTime + "s";
        leftTime = allTime;
    }


    void Update()
    {
        if (!isStartTime)
        {
            return;
        }

        if (leftTime <= 0)
        {
            leftTimeText.text = "0s";
            return;
        }
        if (leftTime<=5)
        {
            filled.sprite = leftTenImage;
        }
        leftTime -= Time.deltaTime;
        leftTimeText.text = Mathf.CeilToInt(leftTime) + "s";

        float v = leftTime / allTime;

        // Maps the remaining fraction into 0.073 to 0.935, e.g. half the time left gives 0.504.
        filled.fillAmount = 0.073f + v * 0.862f;

    }


}
