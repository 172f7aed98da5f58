/*
 * Sends rewarded-video and full-screen ad requests to the SDK ad controller. In the Windows or
 * macOS editor it reports success at once and shows no ad. A rewarded video keeps the caller's
 * success callback in a field and gives the SDK OnViedoPlaySuccess instead, so only one reward can
 * be pending at a time. A full-screen ad passes the caller's callbacks straight to the SDK. The
 * static instance is set in Awake, so callers must not use it before then.
 */
using UnityEngine;
using System.Collections;
using Soko;
using ObtaLor;
/// <summary>
/// 广告基类
/// </summary>
public class ADManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so this refers to the ADManager that woke most recently.
    /// </summary>
    public static ADManager instance;
    private AdType currentAdType;
	public int Type=1;
    private int currentAdIndex = 1;
    private System.Action currentOnWatchViedoSucceed;
    private System.Action currentOnWatchViedoFailed;
    public System.Action ShopOnWatchViedoSucceed;
	public System.Action ReBornOnWatchViedoSucceed;
    public System.Action ThirdRewardOnWatchViedoSucceed;

    public bool isReBorn;
    public bool isThirdReward;
    public bool isNewLevel;
	/// <summary>
	/// Counts full-screen requests of type LevelSuccceed, so that only every second one is shown.
	/// </summary>
	private int CurrentShowFullScreenTime = 0;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        StartCoroutine(ADInit());
    }

    IEnumerator ADInit()
    {
        yield return new WaitForSeconds(2f);
    }

    /// <summary>
    /// 播放广告
    /// </summary>
    /// <param name="adType">当前广告类型</param>
    /// <param name="OnWatchViedoSucceed">成功后回调</param>
    /// <param name="OnWatchViedoFailed">失败后回调</param>
    public void ShowViedo(AdType adType, System.Action OnWatchViedoSucceed, System.Action OnWatchViedoFailed = null)
    {
        currentAdType = adType;
        // Held until OnViedoPlaySuccess runs. A second ShowViedo before then overwrites it, and
        // the first caller's reward is lost.
        currentOnWatchViedoSucceed = OnWatchViedoSucceed;
        currentOnWatchViedoFailed = OnWatchViedoFailed;
        Debug.Log("开始播放广告currentAdType:" + currentAdType + " currentAdIndex:" + currentAdIndex);
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor )
        {
            OnViedoPlaySuccess();
            return;
        }
        // 激励视频交给SDK：类型1（全屏广告为2），成功后才回调
        JalreRiaSdk.instance.GetControllerById((int)OpCode.RequestAD).ToController<JalreRiaSdkADController>().ShowAD(1, OnViedoPlaySuccess, OnWatchViedoFailed);
    }

	public void ShowFullScreen(AdType adType,System.Action OnWatchViedoSucceed,System.Action OnWatchViedoFailed = null)
	{
		if (adType == AdType.LevelSuccceed)
		{
			CurrentShowFullScreenTime+=1;
			// On the first level win the count is 1, which is odd, so the method returns without
			// showing an ad or calling either callback. On the second win the count is 2 and the
			// ad is shown.
			if (CurrentShowFullScreenTime % 2 == 1)
			{
				return;
			}
		}
		
		Debug.Log("开始播放广告ShowFullScreen!" );
		if (Application.platform == RuntimePlatform.WindowsEditor ||
			 Application.platform == RuntimePlatform.OSXEditor )
		{
			if (OnWatchViedoSucceed != null)
			{
				OnWatchViedoSucceed();
			}
			return;
		}
		JalreRiaSdk.instance.GetControllerById((int)OpCode.RequestAD).ToController<JalreRiaSdkADController>().ShowAD(2, OnWatchViedoSucceed,OnWatchViedoFailed);
	}

    /// <summary>
    /// 广告回调
    /// </summary>
    private void OnViedoPlaySuccess()
    {
        Debug.Log("播放广告成功回调currentAdType:" + currentAdType + " currentAdIndex:" + currentAdIndex);
        if (currentOnWatchViedoSucceed != null)
        {
			currentOnWatchViedoSucceed();
			// Cleared after the first call, so a repeated success report does not grant the reward
			// twice.
			currentOnWatchViedoSucceed = null;
		}
    }
}
