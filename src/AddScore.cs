/*
 * Spawns a floating "+N" score label under this object and tweens it 80 units up over one second;
 * Awake stores the instance for static access.
 */
using UnityEngine;
using UnityEngine.UI;
using TouchScript.Gestures;
public class AddScore : MonoBehaviour
{
    public static AddScore instance;
    void Awake()
    {
        instance = this;
    }
    public void AddScoreUserFace(int value)
    {
        GameObject goScoreText = Instantiate(Resources.Load("PublicPrefabs/ScoreText") as GameObject);
        goScoreText.transform.SetParent(transform);
        goScoreText.transform.localScale = Vector3.one;
        goScoreText.transform.localPosition = new Vector3(66, 50, 0);
        // Values below 1 are shown as +1, so zero or negative input still displays a gain.
        if (value < 1)
            value = 1;
        goScoreText.GetComponent<Text>().text = "+" + value + string.Empty;
        LeanTween.moveLocalY(goScoreText, 80, 1);
    }
}
