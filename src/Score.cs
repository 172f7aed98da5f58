/*
 * Tracks the level score as a fraction of a target, fills three star images from that fraction and
 * plays a player star animation as each third is crossed. Start sets the target (10000 in the two
 * hidden levels, otherwise the level config score) and must run before AddPrecent. AddPrecent adds
 * points, refreshes the label and schedules the star fill updates. JudgeStar turns the same
 * fraction into a 0 to 3 star result.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Score : MonoBehaviour {
	public static Score instance;
	float currentPrecent;
	public float BeginScore;
	float maxScore=0;

	public Image[] OneStarImage;
    public Image[] TwoStarImage;
    public Image[] ThreeStarImage;

    Text scoreText;
	/// <summary>
	/// Next threshold still to announce: 0.33, then 0.66, then 1, then 10, which a normal fraction
	/// does not reach, so no more animations play.
	/// </summary>
	float  Section = 0.33f;

	void Awake()
	{
		instance = this;
	}
	void Start()
	{
        if (Application.loadedLevelName == "HideLevel1"||Application.loadedLevelName=="HideLevel2")
        {
            maxScore = 10000;
        }
        else
        {
            maxScore = LevelController.instance.currentLevelConfig.score;
        }
        currentPrecent = BeginScore / maxScore;
		scoreText = transform.Find("ScoreText").GetComponent<Text>();
		scoreText.text =LanguageManager.GetWordByChinese("分数:")+ BeginScore;

	}
    void InvokeAddScore1()
    {
        // Scales the fraction so each third spans 0 to 1, e.g. 0.2 gives 0.666; Image clamps
        // fillAmount, so values past 1 show full.
        OneStarImage[0].fillAmount = currentPrecent*3.33f;
    }
    void InvokeAddScore2()
    {
        TwoStarImage[0].fillAmount = ( currentPrecent-0.33f)*3.33f;
         TwoStarImage[1].fillAmount = (currentPrecent - 0.33f) * 3.33f;
    }
    void InvokeAddScore3()
    {
        ThreeStarImage[0].fillAmount = (currentPrecent - 0.66f) * 3.33f;
         ThreeStarImage[1].fillAmount = (currentPrecent - 0.66f) * 3.33f;
    }

	public void AddPrecent(float  Score)
	{
		BeginScore += Score;
		scoreText.text =LanguageManager.GetWordByChinese("分数:") +(int)BeginScore;
        currentPrecent = BeginScore / maxScore;
        //一星
        if (Section == 0.33f)
        {
            // Delayed 1.5 s; the invoked method reads currentPrecent when it fires, so it shows
            // the latest fraction, not the one at scheduling.
            Invoke("InvokeAddScore1", 1.5f);
        }
        //2星: filled by the score, even when this gain reached the star before it
        if (currentPrecent >= 0.33f)
        {
            Invoke("InvokeAddScore2", 1.5f);
        }
        //3星
        if (currentPrecent >= 0.66f)
        {
            Invoke("InvokeAddScore3", 1.5f);
        }
       

        // Advances at most one threshold per call: a gain from 0.2 to 0.7 plays only the one-star
        // animation now, and the two-star one waits for the next AddPrecent.
        if (currentPrecent >= Section)
        {
			if (Section == 0.33f)
			{
				LevelController.instance.PlayerTr.Find("PlayerOneStar").GetComponent<PlayerBeginAnimation>().ShowOneStarAnimation ();
				Section = 0.66f;
			}
            else if (Section == 0.66f)
            {
				LevelController.instance.PlayerTr.Find("PlayerTwoStar").GetComponent<PlayerBeginAnimation>().ShowTwoStarAnimation ();
				Section = 1f;
			}
            else if (Section == 1f)
            {
				LevelController.instance.PlayerTr.Find("PlayerThreeStar").GetComponent<PlayerBeginAnimation>().ShowThreeStarAnimation ();
				Section = 10f;

			}
        }
		
	}
	public int JudgeStar()
	{
		if (currentPrecent >= 0.33f && currentPrecent < 0.66f)
		{
			return 1;

		}
		else if (currentPrecent >= 0.66f && currentPrecent<1)
		{
			return 2;
		}
		else if (currentPrecent>= 1)
		{
			return 3;

		}
        return 0;
		
		
	}
	public   void AddScoreUserFace(int value)
	{
		GameObject go = Instantiate (Resources.Load ("PublicPrefabs/ScoreText") as GameObject);

		go.transform.SetParent (transform);
		go.transform.localScale = Vector3.one;
        go.transform.localPosition= new Vector3(66, 50, 0);
        if (value < 1)
        {
            value = 1;
        }
        go.GetComponent<Text> ().text ="+"+value+string.Empty;
       

		LeanTween.moveLocalY (go, 80, 1f);
        


	}
}
