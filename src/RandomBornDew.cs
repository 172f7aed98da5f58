/*
 * Keeps up to three droplet objects on this leaf. Depending on xiaoHuiOld, Start either removes
 * the children named like the Dew prefabs and spawns zero to two fresh ones, or counts the ones
 * already there. If isChiXuShengCheng is set, IEGenerateDew then adds one every ten seconds of
 * unpaused, live play while the count is below three. Born picks a random prefab, scales its score
 * by the leaf's scale and looks for a free spot on the leaf. SecondsBornDew lowers the count,
 * which makes room for another spawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RandomBornDew : MonoBehaviour
{
    private float currentDew;
    private float allDew;
    public bool xiaoHuiOld = true;
    public bool isChiXuShengCheng = true;
    /// <summary>
    /// Starting at 9 makes the first timed spawn come after about one second of 0.2 s ticks instead
    /// of ten.
    /// </summary>
    private float timer = 9;

    // Start is called before the first frame update
    void Start()
    {
        if (xiaoHuiOld)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).name.Contains("水滴"))
                {
                    LevelController.instance.DestroyGo(transform.GetChild(i).gameObject);
                }
            }

            currentDew = 0;
            // With int bounds the upper value is excluded, so this gives 0, 1 or 2.
            int num = UnityEngine.Random.Range(0, 3);
            for (int i = 0; i < num; i++)
            {
                Born();
            }

        }else{
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).name.Contains("水滴"))
                {
                    // Existing droplets are only counted, with no cap; at three or more, Born
                    // returns without spawning.
                    currentDew ++;
                }
            }
        }

        if (isChiXuShengCheng)
        {
            StartCoroutine(IEGenerateDew());
        }

    }

    IEnumerator IEGenerateDew()
    {
        while (true)
        {
            if (LevelController.instance.isPause)
            {
                yield return new WaitUntil(() => !LevelController.instance.isPause);
            }

            // The timer advances only while all three conditions hold, so time spent at the cap
            // does not count toward the next spawn.
            if(currentDew < 3 && LevelController.instance.isLive && !LevelController.instance.isResult){
                timer += 0.2f;
                if(timer >= 10){
                    Born();
                    timer = 0;
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    void Born()
    {
        if(currentDew >= 3){
            return;
        }

        // The upper bound 8 is excluded, so prefabs 1 to 7 are used.
        int index = UnityEngine.Random.Range(1, 8);

        GameObject prefab = Resources.Load("Dew/水滴" + index) as GameObject;
        GameObject go = Instantiate(prefab);

        if (LevelController.instance.currentLevelConfig.weatherType == WeatherType.night){
            go.GetComponent<SpriteRenderer>().material = Resources.Load<Material>("SpriteLight");
        }
        
        go.transform.SetParent(transform);
        Vector3 previousScale = go.transform.localScale;
        go.transform.localScale = Vector3.zero;
        LeanTween.scale(go, previousScale, 1f);
        // Score is the prefab's score times this leaf's X scale; e.g. 10 on a leaf scaled 1.5
        // gives 15.
        go.GetComponent<Dew>().Score = transform.localScale.x * prefab.GetComponent<Dew>().Score;

        // Tries up to 100 random spots for one that lies on this leaf's collider and off other
        // droplets; if none does, the droplet is dropped and nothing spawns this time.
        int tries = 0;
        do
        {
            float positionX = UnityEngine.Random.Range(-GetComponent<Renderer>().bounds.size.x / 2, GetComponent<Renderer>().bounds.size.x / 2);
            float positionY = UnityEngine.Random.Range(-GetComponent<Renderer>().bounds.size.y / 2, GetComponent<Renderer>().bounds.size.y / 2);
            go.transform.localPosition = new Vector3(positionX, positionY, -0.01f);
            // The new droplet's collider stays off during the search so the droplet ray cannot hit
            // the droplet being placed.
            go.transform.GetComponent<CircleCollider2D>().enabled = false;

            // Masks 512 and 2048 are single bits, 1<<9 and 1<<11. The first ray must hit this
            // leaf's PolygonCollider2D by name, and the second must not hit another droplet.
            RaycastHit2D hitLeaf = Physics2D.Raycast(go.transform.position, go.transform.forward, 100, 512);
            RaycastHit2D hitDew = Physics2D.Raycast(go.transform.position, go.transform.forward, 100, 2048);//两层掩码
            if (hitLeaf.transform && hitLeaf.transform.name == GetComponentInChildren<PolygonCollider2D>().name)
            {

            }else{
                // continue in a do-while jumps to the condition, so a failed spot still counts as
                // a try.
                continue;
            }
            if (hitDew.transform && hitDew.transform.name.Contains("水滴"))
            {
                continue;
            }
            break;
        } while (++tries < 100);
        // tries reaches 100 only if every attempt failed; a success on the last attempt breaks
        // with tries at 99.
        if (tries == 100)
        {
            Destroy(go);
            return;
        }

        go.transform.GetComponent<CircleCollider2D>().enabled = true;


        // Counted only after a spot is found, so a dropped droplet does not fill the cap.
        currentDew++;
    }

    public void SecondsBornDew(){
        // Lowers the count by one with no floor, reopening room under the cap of three.
        currentDew--;
    }
}
