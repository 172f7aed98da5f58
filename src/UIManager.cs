using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Resources/UIPanelType 的根对象（JsonUtility 不能直接读数组）
/// </summary>
[Serializable]
public class UIPanelTypeJson
{
    public List<UIPanelInfo> infoList;
}

/// <summary>
/// 面板管理器：按类型创建、显示、隐藏面板。It lives on the GameController object across scenes;
/// the panels belong to the scene's Canvas and are forgotten when a scene loads.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    //面板类型 -> 预制体路径
    private Dictionary<UIPanelType, string> panelPathDict = new Dictionary<UIPanelType, string>();
    //本场景已创建的面板
    private Dictionary<UIPanelType, BasePanel> panelDict = new Dictionary<UIPanelType, BasePanel>();
    //正在显示的面板，最后一个在最上层
    private List<BasePanel> panelStack = new List<BasePanel>();
    //面板 -> 它打开时暂停的面板
    private Dictionary<BasePanel, BasePanel> pausedPanelDict = new Dictionary<BasePanel, BasePanel>();

    void Awake()
    {
        Instance = this;
        TextAsset ta = Resources.Load("UIPanelType") as TextAsset;
        UIPanelTypeJson json = JsonUtility.FromJson<UIPanelTypeJson>(ta.text);
        foreach (UIPanelInfo info in json.infoList)
        {
            panelPathDict[info.panelType] = info.path;
        }
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// The old scene's panels were destroyed with its Canvas; each scene then opens its first panel.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (Instance != this)
            return;
        panelDict.Clear();
        panelStack.Clear();
        pausedPanelDict.Clear();
        switch (scene.name)
        {
            case "Menu":
                ShowPanel(UIPanelType.MenuPanel);
                break;
            case "AllLevel":
                ShowPanel(UIPanelType.SelectLevelPanel);
                break;
            case "Level1":
                ShowPanel(UIPanelType.MainPanel);
                break;
        }
    }

    /// <summary>
    /// 显示面板：第一次显示时创建并调用 OnStart，每次显示调用 OnEnter。A ParentPause panel pauses
    /// the panel under it; the type is read after OnEnter, since some panels set it there.
    /// </summary>
    public BasePanel ShowPanel(UIPanelType panelType)
    {
        Debug.Log("ShowPanel " + panelType);
        BasePanel panel = GetPanel(panelType);
        if (panel == null)
        {
            GameObject prefab = Resources.Load<GameObject>(panelPathDict[panelType]);
            GameObject go = Instantiate(prefab, GameObject.Find("Canvas").transform, false);
            panel = go.GetComponent<BasePanel>();
            panelDict[panelType] = panel;
            Debug.Log(panelType + " OnStart");
            panel.OnStart();
        }
        if (!panel.gameObject.activeInHierarchy)
        {
            panel.gameObject.SetActive(true);
        }
        Debug.Log(panelType + " OnEnter");
        panel.OnEnter();
        if (!panelStack.Contains(panel))
        {
            if (panelStack.Count > 0 && panel.thisWindowsType == WindowsType.ParentPause)
            {
                BasePanel topPanel = panelStack[panelStack.Count - 1];
                Debug.Log(topPanel.GetType().Name + " OnPause");
                topPanel.OnPause();
                pausedPanelDict[panel] = topPanel;
            }
            panelStack.Add(panel);
        }
        return panel;
    }

    /// <summary>
    /// 隐藏面板：OnExit 淡出后（onCompleted 链中）失活，并恢复它暂停的面板。Panels whose OnExit never
    /// calls onCompleted (ConfirmPanel, RewardedPanel) stay active and only turn transparent.
    /// </summary>
    public void HidePanel(UIPanelType panelType, Action onCompleted = null)
    {
        BasePanel panel = GetPanel(panelType);
        if (panel == null || !panelStack.Contains(panel))
            return;
        Debug.Log("HidePanel " + panelType);
        panelStack.Remove(panel);
        Debug.Log(panelType + " OnExit");
        panel.OnExit(() =>
        {
            // Shown again during the fade, or destroyed with its scene: leave it as it is.
            if (panel != null && !panelStack.Contains(panel))
            {
                panel.gameObject.SetActive(false);
            }
            if (onCompleted != null)
                onCompleted();
        });

        BasePanel pausedPanel;
        if (pausedPanelDict.TryGetValue(panel, out pausedPanel))
        {
            pausedPanelDict.Remove(panel);
            if (pausedPanel != null && panelStack.Contains(pausedPanel) && !pausedPanelDict.ContainsValue(pausedPanel))
            {
                Debug.Log(pausedPanel.GetType().Name + " OnResume");
                pausedPanel.OnResume();
            }
        }
    }

    public GameObject GetPanelGameObject(UIPanelType panelType)
    {
        BasePanel panel = GetPanel(panelType);
        return panel == null ? null : panel.gameObject;
    }

    public T GetPanelScript<T>(UIPanelType panelType) where T : BasePanel
    {
        return GetPanel(panelType) as T;
    }

    /// <summary>
    /// 本场景的面板，没有创建（或已销毁）返回null
    /// </summary>
    BasePanel GetPanel(UIPanelType panelType)
    {
        BasePanel panel = panelDict.TryGet(panelType);
        return panel == null ? null : panel;
    }
}
