/*
 * Indexes child hint objects by the number in their names and, on Start, activates only the one
 * matching the level being played; GetHintLevel returns a hint's transform by that number.
 */
using UnityEngine;
using System.Collections.Generic;
public class AllHintLevel : MonoBehaviour
{
    public static AllHintLevel instance;
    public Dictionary<int,GameObject>HintDic=new Dictionary<int, UnityEngine.GameObject>();
    void Start()
    {
            instance = this ;
        for (int i = 0;i < transform.childCount;i++)
        {
            // The first nine characters are dropped and the rest parsed as the key; a non-integer
            // remainder or a repeated number throws.
            HintDic.Add(int.Parse(transform.GetChild(i).name.Remove(0, 9)), transform.GetChild(i).gameObject);
        }
        foreach (KeyValuePair<int, GameObject> kvv in HintDic)
        {
            if (kvv.Key == LevelController.instance.playingLevel)
                kvv.Value.SetActive(true);
        }
    }
    public Transform GetHintLevel(int value)
    {
        return HintDic[value].transform;
    }
}
