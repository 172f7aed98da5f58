/*
 * Calls ShowHintInLevel5 once, two seconds after the player first moves onto the leaf named
 * jiguan1.
 */
using UnityEngine;

public class Level5jiguan : MonoBehaviour {

	Transform player;

	bool isHintShown;

	void OnEnable()
	{
		PlayerExit.OnPlayerGoToNextLeaf += OnPlayerGoToNextLeaf;
	}

	void OnDisable()
	{
		PlayerExit.OnPlayerGoToNextLeaf -= OnPlayerGoToNextLeaf;
	}

	// Use this for initialization
	void Start () {

		player = LevelController.instance.PlayerTr;
	}

	void OnPlayerGoToNextLeaf(Transform nextLeaf, Transform preLeaf)
	{
		if (nextLeaf.name == "jiguan1" && !isHintShown)
		{
			isHintShown = true;
			// The flag is set before the delay, so arrivals during those two seconds queue no more
			// calls. Invoke finds IeDelayShow by its name string, so the two must stay in step.
			Invoke("IeDelayShow",2);
		}

	}

	void IeDelayShow()
	{
		HintInLevelController.instance.ShowHintInLevel5();
	}
}
