/*
 * Sells a one-off unlock. The unLock button shows a blocking overlay, then either calls ButtonBuy
 * on the current Android activity or, in the editor, reports success at once. The result handlers
 * hide the overlay. Success and restore set PP.LevelUnLock to 3 and hide the unlock panel, which
 * Start shows only when the value is 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenIABEventManager : MonoBehaviour
{
	public GameObject blockImage;
	public GameObject unLockLevel;
	public Button unLock;

    static AndroidJavaClass unityClass;
    static AndroidJavaObject currActivity;
    static bool init = false;

    string orderId;

    /// <summary>
    /// Off Android this leaves both statics null, which is why ButtonBuy calls it only on the
    /// Android branch.
    /// </summary>
    static void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

	void Start ()
	{
		unLock.onClick.AddListener(()=>{ButtonBuy();});
		if (PP.LevelUnLock == 2)
		{
			unLockLevel.SetActive(true);
		}
	}

    void ButtonBuy()
    {
		orderId = System.DateTime.Now.ToString();

		blockImage.SetActive(true);
		blockImage.transform.Find("Text").GetComponent<Text>().text = "正在购买,请稍候...";

		if (Application.platform == RuntimePlatform.Android)
		{
			// The static flag makes the activity lookup happen once per run, shared by all
			// instances.
			if (!init)
			{
				Init();
				init = true;
			}
			// Passes the price and title strings to the activity's ButtonBuy method. The overlay
			// stays up until one of the result handlers below runs.
			currActivity.Call<int>("ButtonBuy", "6.00", "购买完整版");
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			OnPurchaseSucceed("aa");
		}

    }

	void OnRestoreButtonClick ()
	{
		
		blockImage.transform.Find("Text").GetComponent<Text>().text = "正在恢复购买，请稍候...";
		blockImage.SetActive(true);
		

	}

	void OnPurchaseSucceed (string value)
	{
		blockImage.SetActive(false);

		Debug.Log("支付成功「――――――――――――――――――――――――――――――――――――――――――――――――――――――――」");
		PP.LevelUnLock = 3;

		unLockLevel.SetActive(false);

	}

	void OnRestoreSucceed ()
	{
		blockImage.SetActive(false);

		Debug.Log("恢复购买成功「――――――――――――――――――――――――――――――――――――――――――――――――――――――――」");

		PP.LevelUnLock = 3;
		unLockLevel.SetActive(false);

	}

	void OnRestoreFailed ()
	{
		blockImage.SetActive(false);

		Debug.Log("恢复购买失败「――――――――――――――――――――――――――――――――――――――――――――――――――――――――」");

	}


	void OnPurchaseFailed (string value)
	{
		blockImage.SetActive(false);

		Debug.Log("支付失败「――――――――――――――――――――――――――――――――――――――――――――――――――――――――」");

	}
}
