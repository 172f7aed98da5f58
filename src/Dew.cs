/*
 * A dew drop the player absorbs while overlapping it, paying its Score to the level in two halves.
 * Each stay step shrinks the drop by 10%, plays the absorb animation and resizes PlayerExit. The
 * first half is paid at half width and the second at 0.2 or below; each payout grows the player
 * toward a world scale capped at 0.5. The second payout also plays a sound, flies an effect to the
 * score, may respawn dew on timed levels, and destroys the drop.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Dew : MonoBehaviour
{
    /// <summary>
    /// Raised at both payouts, so subscribers are notified twice per drop.
    /// </summary>
    public static event Action OnEatDewCompleted;

    public float Score;
    float previousLocalX;
    Transform playerTr;

	float inTotalscorePrecrnt;

    bool oneAddScore = true;
    void Start()
    {
        previousLocalX = transform.localScale.x;
        playerTr = LevelController.instance.PlayerTr;
		float totalScore =LevelController.instance.currentLevelConfig.score;
		// The fraction of the level's score that one half represents, measured against 90% of the
		// total. Score 10 with a total of 100 gives 10/2/90 ≈ 0.056, so each payout adds about 0.6
		// × 0.056 ≈ 0.033 to the player's scale.
		inTotalscorePrecrnt = Score/2/(totalScore*0.9f);
    }
	/// <summary>
	/// 获取玩家的真实scale值
	/// </summary>
	/// <returns>The player scale.</returns>
	Vector3 GetPlayerScale(){
		// Multiplies the player's x scale by its parent's, and uses that value for all three axes.
		float worldScale = playerTr.localScale.x*playerTr.parent.localScale.x;
		return new Vector3(worldScale,worldScale,worldScale);
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        //加一个判断，防止切换时，露珠会去加大小（露珠可以互动的情况下）
        if (playerTr.parent != transform.parent)
            return;
        if (other.tag == "Player" || other.tag == "PlayerExit")
        {
            // The first half is paid once, when the dew has shrunk to half its starting width or
            // when this step's shrink takes it to the 0.2 cut-off first (a dew narrower than 0.4).
            if ((transform.localScale.x <= previousLocalX / 2.0f || transform.localScale.x * 0.9f <= 0.2f) && oneAddScore)
            {
				//根据进度比例来定玩家增加的大小
				Vector3 scaleTemp = (GetPlayerScale()+Vector3.one*0.6f*inTotalscorePrecrnt );
				// Caps the grown world scale at 0.5; dividing by the parent's scale in the tween
				// turns it back into a local scale.
				if(scaleTemp.x>=0.5f){
					scaleTemp = new Vector3(0.5f,0.5f,0.5f);
				}
                LeanTween.scale(playerTr.gameObject, scaleTemp / playerTr.parent.localScale.x, 0.3f);
				PlayerMove._instance.ClampScale();
                if (OnEatDewCompleted != null)
                    OnEatDewCompleted();
                // Half the Score is added here and half at the end, so one full drop adds its
                // whole Score.
                LevelController.instance.AddPrecent(Score/2.0f);
                oneAddScore = false;
            }
			//露珠变小，玩家捕食动画
            playerTr.Find("PlayerAbsorb").GetComponent<PlayerBeginAnimation>().ShowAbsorbAnimation();
            // Applied on every stay step. From 1.0 it takes 7 steps to reach 0.478 (the first
            // payout) and 16 steps to reach 0.185 (the second).
            transform.localScale *= 0.9f;
			GameObject.Find("LevelController/PlayerExit").GetComponent<PlayerExit>().SetScale();
			//露珠超小，玩家协变大
            if (transform.localScale.x <= 0.2f)
            {
				Vector3 scaleTemp = GetPlayerScale()+Vector3.one*0.6f*inTotalscorePrecrnt;
				if(scaleTemp.x>=0.5f){
					scaleTemp = new Vector3(0.5f,0.5f,0.5f);
				}
				LeanTween.scale(playerTr.gameObject, scaleTemp / playerTr.parent.localScale.x, 0.3f);
				PlayerMove._instance.ClampScale();

                LevelController.instance.AddPrecent(Score/2.0f);

                AudioControler.instance.PlaySound("SkillFinish");
                for(int i=0;i<1;i++){
                    float r1 = UnityEngine.Random.Range(-25f,25f);
                    float r2 = UnityEngine.Random.Range(-25f,25f);
                    PlayerController playerController = (PlayerController)UIController.instance.GetControllerByUIPanelType(UIControllerType.PlayerController);

                    Debug.LogWarning("playerController.eatDewEffectPath==="+playerController.eatDewEffectPath);

                    GameObject lightGo = (GameObject)Instantiate(Resources.Load("PublicPrefabs/"+playerController.eatDewEffectPath));
                    lightGo.transform.SetParent(GameObject.Find("Canvas").transform);
                    lightGo.transform.SetAsFirstSibling();
                    // Converts the player's world position to screen pixels, then shifts it by
                    // half the screen to get a position relative to the centre.
                    lightGo.transform.localPosition =
                        Camera.main.WorldToScreenPoint(playerTr.position) - new Vector3(Screen.width / 2.0f, Screen.height / 2.0f, 0);

                    GameObject mainPanel = UIManager.Instance.GetPanelGameObject(UIPanelType.MainPanel);   
                    // The effect flies to 12,7 past the panel's score over 1.5 s. On arrival it is
                    // destroyed and the score label adds Score truncated to an int.
                    LeanTween.move(lightGo, mainPanel.transform.Find("Main/Score").position + new Vector3(12, 7, 0), 1.5f).setOnComplete(() => {

                        LevelController.instance.DestroyGo(lightGo);
                        mainPanel.GetComponent<MainPanel>().score.AddScoreUserFace((int)Score);

                    });
                }

                if (OnEatDewCompleted != null)
                    OnEatDewCompleted();
                // A respawn is requested only on timed levels, and only when the parent has a
                // RandomBornDew.
                if (transform.parent.GetComponent<RandomBornDew>() && LevelController.instance.isTimeLevel)
                {
					transform.parent.GetComponent<RandomBornDew>().SecondsBornDew();
                }

                Destroy(gameObject);
            }
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {

        }

    }
}
