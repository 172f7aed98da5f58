/*
 * Flips a leaf against its neighbouring siblings by swapping local z depths. Start records the z
 * of this leaf and of the siblings just before and after it. UpDown picks a direction from the
 * sign of the player's local x and from LeftToRight. Each direction waits 1 s, tilts the child
 * named GameObject by 15 degrees on Y, and tweens the depths. ReverSal undoes a flip, and
 * HintAnimation chooses the direction by the hint object's side.
 */
using UnityEngine;
using System.Collections;

public class LeafUpDown : MonoBehaviour
{
    public bool LeftToRight = true;

    Transform player;
    GameObject Nextgo;
    GameObject Previousgo;
    float NextgoPosZ;
    float PreviousgoPosZ;
    float TransPosZ;
    void Start()
    {  
        // Both neighbours are required, so this leaf cannot be the first or last child.
        Nextgo = transform.parent.GetChild(transform.GetSiblingIndex() + 1).gameObject;
        Previousgo = transform.parent.GetChild(transform.GetSiblingIndex() - 1).gameObject;
        NextgoPosZ = Nextgo.transform.localPosition.z;
        PreviousgoPosZ=Previousgo.transform.localPosition.z;
        TransPosZ = transform.localPosition.z; 

        player=LevelController.instance.PlayerTr;
    }
    public void UpDown()
    {
        // A player at local x ≤ 0 with LeftToRight runs RightUpDown, and a positive x runs
        // LeftUpDown; LeftToRight false swaps the two.
        if (player.localPosition.x <= 0)
        {
            if (LeftToRight)
            {
                StartCoroutine("RightUpDown");
            }
            else
            {
                StartCoroutine("LeftUpDown");
            }
        }
        else
        {
            if (LeftToRight)
            {
                StartCoroutine("LeftUpDown");
            }
            else
            {
                StartCoroutine("RightUpDown");
            }
        }
    }
    IEnumerator RightUpDown()
    {  
        yield return new WaitForSeconds(1);
        LeanTween.rotateY(transform.Find("GameObject").gameObject, 15, 0.3f);
        // Swaps depth with the next leaf only; the previous leaf keeps its z.
        LeanTween.moveLocalZ(gameObject, NextgoPosZ, 0.3f);
        LeanTween.moveLocalZ(Nextgo, TransPosZ, 0.3f);  
        Debug.Log("RightUpDown");
    }
    IEnumerator LeftUpDown()
    {
        yield return new WaitForSeconds(1);
        LeanTween.rotateY(transform.Find("GameObject").gameObject, -15, 0.3f);
        // Rotates three depths. With z 1, 2 and 3 for previous, this and next, they end at 2, 3
        // and 1, using the values recorded in Start.
        LeanTween.moveLocalZ(gameObject, NextgoPosZ, 0.3f);
        LeanTween.moveLocalZ(Previousgo, TransPosZ, 0.3f);
        LeanTween.moveLocalZ(Nextgo, PreviousgoPosZ, 0.3f);
        Debug.Log("LeftUpDown");
    }
    public void Reversal()
    {
        StartCoroutine("ReverSal");
    }
    IEnumerator ReverSal()
    {
        yield return new WaitForSeconds(1);
        // Tests this leaf's own z rotation. Above 10 degrees it swaps the current z with the next
        // leaf; otherwise it restores the depths recorded in Start.
        if (transform.localEulerAngles.z > 10)
        {
            LeanTween.rotateY(transform.Find("GameObject").gameObject, 0, 0.3f);
            LeanTween.moveLocalZ(gameObject, Nextgo.transform.localPosition.z, 0.3f);
            LeanTween.moveLocalZ(Nextgo, transform.localPosition.z, 0.3f);
        }
        else
        {
            LeanTween.rotateY(transform.Find("GameObject").gameObject, 0, 0.3f);
            Previousgo.transform.localPosition = new Vector3(Previousgo.transform.localPosition.x, Previousgo.transform.localPosition.y, PreviousgoPosZ);
            Nextgo.transform.localPosition = new Vector3(Nextgo.transform.localPosition.x, Nextgo.transform.localPosition.y, NextgoPosZ);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, TransPosZ);
        }
    }
    public void HintAnimation()
    {
        // Uses the first object tagged playerHint and throws if there is none. The choice matches
        // UpDown with LeftToRight true.
        if (GameObject.FindWithTag("playerHint").transform.localPosition.x <= 0)
        {
            StartCoroutine("RightUpDown");
        }
        else
        {
            StartCoroutine("LeftUpDown");
        }
    }
}
