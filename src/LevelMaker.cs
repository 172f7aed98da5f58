/*
 * Builds the playing level from a prefab in Awake and places the player on it. If
 * LevelPrefabs/Level<n> cannot be loaded, a confirm panel appears, and confirming loads the
 * AllLevel scene. Otherwise the prefab goes under 2DGame and the player is moved onto its first
 * leaf. It uses LevelController.instance, so that Awake must run first.
 */
using UnityEngine;

/// <summary>
/// 创建关卡。
/// </summary>
public class LevelMaker : MonoBehaviour
{
    void Awake()
    {
        // 创建第几关。
        SetLevel(GameTemp.instance.CurrentPlayingLevel);
    }

    private void SetLevel(int level)
    {
        // 检查关卡资源是否存在。
        if (Resources.Load("LevelPrefabs/Level" + level) == null)
        {
            ConfirmPanel confirmPanel = (ConfirmPanel)UIManager.Instance.ShowPanel(UIPanelType.ConfirmPanel);
            confirmPanel.ShowConfirm(LanguageManager.GetWordByChinese("提示"), "正在设计关卡中", () =>
            {
                GameController.instance.LoadingScene("AllLevel");
            }, "确定", "取消", null, string.Empty);
        }
        else
        {
            GameObject gameObj = Instantiate(Resources.Load("LevelPrefabs/Level" + level) as GameObject);
            gameObj.transform.SetParent(GameObject.Find("2DGame").transform);
            gameObj.transform.localPosition = Vector3.zero;
            // The name is set so the Find paths below resolve; for level 3 the player marker is
            // 2DGame/LevelPrefabs3/palyer.
            gameObj.name = "LevelPrefabs" + level;
            LevelController.instance.PlayerTr.position = GameObject.Find("2DGame/LevelPrefabs" + level + "/palyer").transform.position;
            // 玩家初始所在的荷叶是 LotusLeaf 的第一个子物体。
            Transform leafTr = GameObject.Find("2DGame/LevelPrefabs" + level + "/LotusLeaf").transform.GetChild(0);
            // 玩家的父物体设为该荷叶。
            LevelController.instance.PlayerTr.SetParent(leafTr);
            // z 设为 -0.02f，让玩家显示在荷叶之上。
            LevelController.instance.PlayerTr.localPosition = new Vector3(0f, 0f, -0.02f);
            // playerScale holds the world scale, the player's local x scale times the leaf's.
            LevelController.instance.playerScale = Vector3.one * (LevelController.instance.PlayerTr.localScale.x * leafTr.localScale.x);
        }
    }
}
