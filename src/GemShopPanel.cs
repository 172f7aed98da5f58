/*
 * Shows the recharge shop, with six packs priced from PayManager's recharge list and the player's
 * coin count. Start scales the main area for screens wider than 16:9, writes localized prices and
 * shows Pack1 only for Chinese system languages. OnEnter finds the coin label once and refreshes
 * it. A pack click shows the Block overlay and starts the purchase; on success it adds that pack's
 * coins and refreshes the count, and Block is hidden again on both success and failure.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening; 
using Object = UnityEngine.Object; 

public class GemShopPanel : BasePanel
{

    public UIPanelType ThisUIPanelType = UIPanelType.GemShopPanel; 

    private CanvasGroup myCanvasGroup;
    public override CanvasGroup MyCanvasGroup
    {
        get
        {
            if (myCanvasGroup == null)
            {
                // The CanvasGroup is fetched from this object once and cached.
                myCanvasGroup = transform.GetComponent<CanvasGroup>();
            }
            return myCanvasGroup;
        }
    }

    private WindowsType _thisWindowsType;
    public override WindowsType thisWindowsType
    {
        get
        {
            return _thisWindowsType;
        }
    }
    
    private Text coinText;
     
    void Init()
    { 
        coinText = transform.Find("Main/Coin/CoinText").GetComponent<Text>();
    }

    /// <summary>
    /// 初始化主界面
    /// </summary>
    private bool isInit = false;

    private void Start()
    {
        float targetAspect = 1920.0f / 1080.0f;//这个是目标的分辨率平台  
        float windowAspect = Screen.width * 1.0f / Screen.height;
        if (windowAspect > targetAspect)
        {
            // Only wider screens are shrunk. For 2400 by 1080, the aspect 2.22 divided by 1.78 is
            // 1.25, so Main scales to 0.8; at 16:9 or narrower it stays at 1.
            transform.Find("Main").localScale = Vector3.one * 1 / (windowAspect / targetAspect);
        }

        transform.Find("Main/Title").GetComponent<Text>().text = LanguageManager.GetWordByChinese("充值");
        for (int i = 1; i <= 6; i++)
        {
            // Pack i reads entry i-1, so the recharge list must hold at least six entries before
            // Start runs.
            transform.Find("Main/Scroll View/Viewport/Content/Pack" + i + "/Buy/Text").GetComponent<Text>().text = PayManager.instance.lisRechargeCfg[i - 1].localizedPriceString;
        }

        if(LanguageManager.currentSystemLanguage == SystemLanguage.Chinese||
            LanguageManager.currentSystemLanguage == SystemLanguage.ChineseSimplified||
            LanguageManager.currentSystemLanguage == SystemLanguage.ChineseTraditional)
        {
            transform.Find("Main/Scroll View/Viewport/Content/Pack1").gameObject.SetActive(true);
        }else
        {
            transform.Find("Main/Scroll View/Viewport/Content/Pack1").gameObject.SetActive(false);
        }
    }

    void RefershText()
    {
        // coinText is set only in Init, so OnEnter must have run before this is called.
        coinText.text = string.Empty +  GameTemp.instance.Coin; 
    }
     

    public void OnCloseButtonClick()
    {
        AudioControler.instance.PlaySound("ExitButton");
        //隐藏界面，减少计算量
        HidePanel();
    }

    public void OnPackButtonClick(GameObject go)
    {
        AudioControler.instance.PlaySound("UI点击3");
        // Block stays active until one of the purchase callbacks hides it.
        transform.Find("Block").gameObject.SetActive(true);
        // Pack1 to Pack6 use recharge entries 0 to 5 and add 20, 120, 250, 650, 1400 and 4500
        // coins on success.
        if(go.name == "Pack1")
        {

            PayManager.instance.BuyProductByRechargeCfg(PayManager.instance.lisRechargeCfg[0], () =>
            {
                GameTemp.instance.AddCoin(20);
                RefershText();
                transform.Find("Block").gameObject.SetActive(false);
            },()=> {
                transform.Find("Block").gameObject.SetActive(false);
            });
        }
        if (go.name == "Pack2")
        {

            PayManager.instance.BuyProductByRechargeCfg(PayManager.instance.lisRechargeCfg[1], () =>
            {
                GameTemp.instance.AddCoin(120);
                RefershText();
                transform.Find("Block").gameObject.SetActive(false);
            }, () => {
                transform.Find("Block").gameObject.SetActive(false);
            });
        }
        if (go.name == "Pack3")
        {

            PayManager.instance.BuyProductByRechargeCfg(PayManager.instance.lisRechargeCfg[2], () =>
            {
                GameTemp.instance.AddCoin(250);
                RefershText();
                transform.Find("Block").gameObject.SetActive(false);
            }, () => {
                transform.Find("Block").gameObject.SetActive(false);
            });
        }

        

        if (go.name == "Pack4")
        {

            PayManager.instance.BuyProductByRechargeCfg(PayManager.instance.lisRechargeCfg[3], () =>
            {
                GameTemp.instance.AddCoin(650);
                RefershText();
                transform.Find("Block").gameObject.SetActive(false);
            }, () => {
                transform.Find("Block").gameObject.SetActive(false);
            });
        }

        if (go.name == "Pack5")
        {

            PayManager.instance.BuyProductByRechargeCfg(PayManager.instance.lisRechargeCfg[4], () =>
            {
                GameTemp.instance.AddCoin(1400);
                RefershText();
                transform.Find("Block").gameObject.SetActive(false);
            }, () => {
                transform.Find("Block").gameObject.SetActive(false);
            });
        }

        if (go.name == "Pack6")
        {

            PayManager.instance.BuyProductByRechargeCfg(PayManager.instance.lisRechargeCfg[5], () =>
            {
                GameTemp.instance.AddCoin(4500);
                RefershText();
                transform.Find("Block").gameObject.SetActive(false);
            }, () => {
                transform.Find("Block").gameObject.SetActive(false);
            });
        }
    }

     
    public override void OnEnter()
    {
        base.OnEnter();
        //加载界面前的初始化工作
        ThisUIPanelType = UIPanelType.GemShopPanel;
        // The windows type is set only here, so it keeps its default value until the first
        // OnEnter.
        _thisWindowsType = WindowsType.ParentPause;
        // Moving the panel to the end of its parent's children makes it draw above its siblings.
        transform.SetAsLastSibling();

        // Init runs on the first entry only; later entries reuse the label found then.
        if (!isInit)
        {
            Init();
            isInit = true;
        }

        RefershText();
    }

    public override void OnPause()
    {
        base.OnPause();
    }

    public override void OnResume()
    {
        base.OnResume();
        // Refreshing on resume shows any coin changes made by another panel in the meantime.
        RefershText();
    }

    public override void OnExit(Action onCompleted = null)
    {
        base.OnExit(onCompleted);
    }


    public override void HidePanel()
    {
        // The panel is hidden through UIManager using this panel's type, rather than by
        // deactivating itself.
        UIManager.Instance.HidePanel(ThisUIPanelType, null);
    }

}
