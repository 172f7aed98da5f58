/*
 * Shows the life count and the refill countdown from a LifeController on the same object, redrawn
 * every frame. Its add button opens the shop on the life goods.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 左上角的爱心生命显示面板
/// </summary>
public class LifePanel : MonoBehaviour
{
    private LifeController lifeController;
    private Text lifeText;
    private Text lifeTimerText;

    
    void Start()
    {
        lifeText = transform.Find("Image/Lifes").GetComponent<Text>();
        lifeTimerText = transform.Find("Image/LifesTimer").GetComponent<Text>();
        // Must be on this same GameObject, because Update reads it every frame.
        lifeController = transform.GetComponent<LifeController>();
    }

    void Update()
    {
        lifeText.text = lifeController.GetLife()+"";
        lifeTimerText.text = lifeController.GetLifesTimer();
    }

    public void OnAddButtonClick()
    {
        AudioControler.instance.PlaySound("UI点击3");
        ShopPanel shopPanel = UIManager.Instance.ShowPanel(UIPanelType.ShopPanel)as ShopPanel;
        shopPanel.ShowHandsByGoodType(GoodType.life);
    }
}
