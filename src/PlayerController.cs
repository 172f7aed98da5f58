/*
 * Owns the player object once UIController hands it over through RegisterPanel, and applies the
 * stored skin, trail and move speed at that point. Awake and OnDestroy add and remove this
 * controller from UIController. Revival resets the shared LevelController flags and blinks the
 * player while fuhuoBuff is on. It also spins the PlayerBegin child, then applies a scale and
 * position fix chosen by the revive cause.
 */
using UnityEngine;

public class PlayerController : BaseController
{

	/// <summary>
	/// The player transform.
	/// </summary>
	public Transform playerTr;

	public GameObject playerGo;

	public string eatDewEffectPath;

	GameObject beginAnimationGo;

	#region implemented abstract members of BaseController

	public override UIControllerType ThisControllerType
	{
		get
		{ 
			return UIControllerType.PlayerController;
		}
	}

	public override void Awake()
	{
		UIController.instance.RegisterController(this);
	}

	public override void OnDestroy()
	{
		UIController.instance.UnRegisterController(this);
	}

	public override void RegisterPanel(GameObject go)
	{
		playerTr = go.transform;
		playerGo = go;

		beginAnimationGo = go.transform.Find("PlayerBegin").gameObject;

		SetSkin(GameTemp.instance.CurrentSkinUse);

		SetTuoWei(GameTemp.instance.CurrentTuoWeiUse);
		// Move speed grows linearly with sensitivity: a sensitivity of 0.5 gives 100 + 50 = 150.
		PlayerMove._instance.G_fMoveSpeed = 100+100*GameTemp.instance.Sensitivity;
	}

	public void SetSkin(int currentSkinIndex)
	{
		// Skin images come from goods IDs counted from 10002, so skin 1 uses goods 10003.
		playerTr.GetComponent<SpriteRenderer>().sprite = GameTools.GetResourcesImage(GameGoodsController.GetGameGoodsByID(10002 + currentSkinIndex).imagePath);
		
		// Skin 1 sets both the player collider and the PlayerExit collider to offset 0.09, and
		// every other skin uses 0.03, so the two colliders always match.
		if (currentSkinIndex == 1)
		{
			playerTr.GetComponent<CircleCollider2D>().offset = new Vector2(0f, 0.09f);
			GameObject.FindWithTag("PlayerExit").GetComponent<CircleCollider2D>().offset = new Vector2(0f, 0.09f);

		}
		else
		{
			playerTr.GetComponent<CircleCollider2D>().offset = new Vector2(0f, 0.03f);
			GameObject.FindWithTag("PlayerExit").GetComponent<CircleCollider2D>().offset = new Vector2(0f, 0.03f);
		}
	}

	public void SetTuoWei(int tuoWeiIndex)
	{
		// Any other index changes nothing, leaving both trail objects and eatDewEffectPath as they
		// were.
		if (tuoWeiIndex == 1)
		{
			playerTr.Find("tuowei1").gameObject.SetActive(true);
			playerTr.Find("caihong").gameObject.SetActive(false);
			eatDewEffectPath = "eatDewLight2";



		}
		else if (tuoWeiIndex == 2)
		{
			
			playerTr.Find("tuowei1").gameObject.SetActive(false);
			playerTr.Find("caihong").gameObject.SetActive(true);
			eatDewEffectPath = "eatDewLight3";

		}
	}

	#endregion

	/// <summary>
	/// Players the revive.
	/// </summary>
	/// <param name="value">Value.</param>
	public void PlayerRevive(int value)
	{
		#region DatatTemp

		LevelController.instance.isLive = true;
		LevelController.instance.isResult = false;
		LevelController.instance.CanMove = true;
		LevelController.instance.fuhuoBuff = true;
		playerTr.GetComponent<SpriteRenderer>().enabled = true;
        playerTr.GetComponent<CircleCollider2D>().enabled = true;
		// Ping-pongs the player's alpha toward 0.5. fuhuoBuff stays true until that loop
		// completes, and then alpha returns to 1 over 0.3 s.
		LeanTween.alpha(playerGo, .5f, 0.5f).setLoopPingPong(2).setOnComplete(() =>
			{
				LevelController.instance.fuhuoBuff = false;
				LeanTween.alpha(playerGo, 1, 0.3f);
			});

		#endregion

		beginAnimationGo.GetComponent<SpriteRenderer>().enabled = true;
		// An earlier spin is paused so it does not fight the new one. The new spin turns 500
		// degrees past the current angle over 4 s, then hides the sprite.
		if (LeanTween.isTweening(beginAnimationGo))
		{
			LeanTween.pause(beginAnimationGo);
		}
		LeanTween.rotateZ(beginAnimationGo, beginAnimationGo.transform.localEulerAngles.z + 500, 4f).setOnComplete(() =>
			{
				beginAnimationGo.GetComponent<SpriteRenderer>().enabled = false;
			});

		// Causes 0 and 3 both revive by drop; any other value gets only the shared reset above.
		switch (value)
		{
			case 0:

                    ReviveByDrop();
					break;
			case 1:
                    ReviveByTimeOut();
					break;
			case 2:
                    ReviveBySunShine();
					break;
			case 3:
                    ReviveByDrop();
					break;
			default:
					break;
            }

        Debug.Log("After revive player World scale is:" + playerTr.localScale.x * playerTr.parent.localScale.x);
	}

	void ReviveBySunShine()
	{
        // Each revive path first lets a LeafSink parent, if there is one, reset through
        // PlayerReviveInLeafSink.
        if (playerTr.parent.GetComponent<LeafSink>())
        {
            playerTr.parent.GetComponent<LeafSink>().PlayerReviveInLeafSink();
        }

        float parentScale = playerTr.parent.localScale.x;
        // Dividing by the parent's x scale keeps the world scale at 0.4: under a leaf scaled 2,
        // the local scale becomes 0.2.
        playerTr.localScale = new Vector3(0.4f / parentScale, 0.4f / parentScale, 0.4f / parentScale);

	}

	void ReviveByTimeOut()
	{
        if (playerTr.parent.GetComponent<LeafSink>())
        {
            playerTr.parent.GetComponent<LeafSink>().PlayerReviveInLeafSink();
        }


		// Uses the same world-scale rule with LevelController's playerScale, then tells
		// LeftTimeController about the revive.
		playerTr.localScale = LevelController.instance.playerScale / playerTr.parent.localScale.x;
        LeftTimeController.instance.OnPlayerRevive();

	}

	void ReviveByDrop()//玩家掉落之后复活
	{
        if (playerTr.parent.GetComponent<LeafSink>())
        {
            playerTr.parent.GetComponent<LeafSink>().PlayerReviveInLeafSink();
        }

        // A drop revive puts the player back at its parent's origin, at z -0.02.
        playerTr.localPosition = new Vector3(0f, 0f, -0.02f);
		playerTr.localScale =  LevelController.instance.playerScale / playerTr.parent.localScale.x;
	}
}
