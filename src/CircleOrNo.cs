/*
 * Shows one of three child states for an indexed slot: reward, no reward, or a line.
 */
using UnityEngine;
using DG.Tweening;

public class CircleOrNo : MonoBehaviour {

    public int currentIndex;
    public GameObject reward;
    public GameObject noReward;
    public GameObject line;
    public bool isOpen;

    private void Awake()
    {
        // Children are found by using this object's name as a suffix, so an object named "3" needs
        // children "Reward3", "NoReward3" and "Line3".
        reward = transform.Find("Reward" + transform.name).gameObject;
        noReward = transform.Find("NoReward" + transform.name).gameObject;
        line = transform.Find("Line" + transform.name).gameObject;
    }

    public void SetReward()
    {
        SetActiveThis(true, false, false);
        isOpen = true;
    }
    public void SetNoReward()
    {
        SetActiveThis(false, true, false);
    }
    public void SetLine()
    {
        SetActiveThis(false, false, true);
        isOpen = false;

    }
    void SetActiveThis(bool showReward, bool showNoReward, bool showLine)
    {
        reward.SetActive(showReward);
        noReward.SetActive(showNoReward);
        line.SetActive(showLine);
    }
    public void SetIndex(int Index)
    {
        // Index is 1-based, so SetIndex(1) reads skin status 0. Only status 1 shows the reward,
        // and either way isOpen ends true.
        if (GameTemp.instance.GetSkinStatus(Index - 1) == 1)
        {
            SetReward();
        }
        else
        {
            SetNoReward();
        }
        isOpen = true;

    }
	
}
