/*
 * Shows GameTemp's coin count in a child text and opens the gem shop when the add button is
 * clicked; the latest instance is kept in a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinPanel:MonoBehaviour  {
    public static CoinPanel instance;
    Text coinText;
    bool isInit;
    // Use this for initialization
    void Awake () {
        instance = this;

        RefershText();
    }
	private void Init()
    {
        coinText = transform.Find("Image/CoinText").GetComponent<Text>();
        isInit = true;
    }

    public void RefershText()
    {
        // Awake runs this first, so coinText is set before Update uses it without a check.
        if (!isInit)
        {
            Init();
        }

        coinText.text = GameTemp.instance.Coin + "";
    }

    private void Update()
    {
        coinText.text = GameTemp.instance.Coin + "";
    }

    public void OnAddCoinButtonClick()
    {
        AudioControler.instance.PlaySound("UI点击3");
        UIManager.Instance.ShowPanel(UIPanelType.GemShopPanel);
    }
}
