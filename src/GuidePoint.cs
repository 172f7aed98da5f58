/*
 * Chains guide points that are siblings under one parent. Touching a point activates the next
 * sibling, optionally shows a talk line, plays a sound if the point has children, and removes the
 * point. Non-point markers blink by fading alpha and hide their sprite after 4 s when
 * fourSecondsDestory is set. The object named 箭头3 acts on entry instead: it also stops the player
 * and switches on three children of the level's second lotus leaf.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuidePoint : MonoBehaviour
{
    public List<GameObject> AllPoint = new List<GameObject>();
    public int currentPointId;
    public bool isPoint = true;
    public bool isSetText;
    public int SetTextID;
    public bool fourSecondsDestory = true;
    float timer;
    void Start()
    {
        // AllPoint includes this object, so the sibling index matches its own entry and the next
        // point sits at index + 1.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            AllPoint.Add(transform.parent.GetChild(i).gameObject);
        }
        currentPointId = transform.GetSiblingIndex();
        if (!isPoint)
        {
            // Fades to 0 and back in a ping-pong loop, taking one second each way.
            LeanTween.alpha(gameObject, 0, 1).setOnComplete(() =>
            {

                LeanTween.alpha(gameObject, 1, 1);
               
            }).setLoopPingPong();
        }
    }
    void Update()
    {
        if (!isPoint)
        {
            timer += Time.deltaTime;
            // Only the sprite renderer is disabled; the object and its trigger stay active.
            if (timer >= 4 && fourSecondsDestory == true)
                GetComponent<SpriteRenderer>().enabled = false;
        }
    }
    void OnTriggerStay2D(Collider2D other)
    { 
        if (other.CompareTag("Player"))
        {
            // The last sibling has no successor, so nothing is activated.
            if (currentPointId != AllPoint.Count - 1)
            {
                AllPoint[currentPointId + 1].SetActive(true);
            }
            if (isSetText)
            {
                Talk.instance.SetText(SetTextID);
            }
            if (transform.childCount != 0)
                AudioControler.instance.PlaySound("到达指定位置音效");
            LevelController.instance.DestroyGo(gameObject);   
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the object named 箭头3 reacts on entry.
        if (transform.name == "箭头3" && other.CompareTag("Player"))
        {
            Talk.instance.SetText(SetTextID);
            if (currentPointId != AllPoint.Count - 1)
            {
                AllPoint[currentPointId + 1].SetActive(true);
            }
            PlayerMove._instance.SetVelocityZero();
            Debug.Log(GameObject.Find("2DGame/LevelPrefabs" + LevelController.instance.playingLevel + "/LotusLeaf").transform.GetChild(1).name);
            // Turns on children 3, 4 and 5 of the LotusLeaf's second child, so that child needs at
            // least six children.
            GameObject.Find("2DGame/LevelPrefabs" + LevelController.instance.playingLevel + "/LotusLeaf").transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
            GameObject.Find("2DGame/LevelPrefabs" + LevelController.instance.playingLevel + "/LotusLeaf").transform.GetChild(1).GetChild(4).gameObject.SetActive(true);
            GameObject.Find("2DGame/LevelPrefabs" + LevelController.instance.playingLevel + "/LotusLeaf").transform.GetChild(1).GetChild(5).gameObject.SetActive(true);
            LevelController.instance.DestroyGo(gameObject);
        }
    }
}
