/// <summary>
/// 显示每个item
/// </summary>
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class EveryAchievementScrollView : MonoBehaviour {

	private Transform _content;

	/// <summary>
	/// The content transform is looked up on first access and then cached.
	/// </summary>
	public Transform content
	{
		get
		{
			if (_content == null)
			{
				_content = transform.Find("Viewport/Content");
			}
			return _content;
		}
	}


	private bool isInit = false;
	/// <summary>
	/// 传入的成就类型
	/// </summary>
	public string achievementType;

	private AchievementController achievementController;

	//每一个格子的大小
	private float everyPrefabHeight;

	Transform prefab;

	List<GameObject> lisCotent = new List<GameObject>();
	/// <summary>
	/// 每个类型的成就的所有等级表
	/// </summary>
	List<AchievementConfig> lisConfig = new List<AchievementConfig>();
	/// <summary>
	/// 外部访问，实时更新一次
	/// </summary>
	public void Refersh()
	{
		// The first Refersh builds the rows; later calls only repaint them.
		if (!isInit)
		{
			Init();
			isInit = true;
		}
		for (int i = 0; i < lisCotent.Count; i++)
		{
			lisCotent[i].GetComponent<EveryAchievementPrefab>().UpdateAchievement();
		}
	}

	void Init()
	{
		//直接从管理器里调取数据
		lisConfig = AchievementController.GetConfigByType(achievementType);
		everyPrefabHeight = content.GetComponent<GridLayoutGroup>().cellSize.y;
		//往上加一个高度：因为其中脚本中有拿下来的操作
		content.GetComponent<RectTransform>().sizeDelta = new Vector2(content.GetComponent<RectTransform>().sizeDelta.x, (lisConfig.Count * everyPrefabHeight) + everyPrefabHeight);
		prefab = content.Find("prefab");
		prefab.gameObject.SetActive(false);
		for (int i = 0; i < lisConfig.Count; i++)
		{
			// Each row is a copy of the hidden template and gets its config here. It reads saved
			// data only on its first UpdateAchievement.
			GameObject go = Instantiate(prefab.gameObject);
			go.transform.SetParent(content,false);
			go.SetActive(true);
			go.GetComponent<EveryAchievementPrefab>().SetAchievementConfig(lisConfig[i]);
			lisCotent.Add(go);
		}

	}


}
