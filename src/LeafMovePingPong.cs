/*
 * Shuttles a leaf between the local positions from and to forever, waiting FromStay before each
 * outbound move and ToStay before each return.
 */
using UnityEngine;
using System.Collections;

public class LeafMovePingPong : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float Duration;
    public float FromStay;
    public float ToStay;
    void Start()
    {
        StartCoroutine("Move");
    }
    IEnumerator Move()
    {
        while (true)
        {
            yield return new WaitForSeconds(FromStay);
            // Each wait matches the tween's Duration, so a move finishes before the next stay; one
            // full cycle lasts FromStay + ToStay + 2 × Duration.
            LeanTween.moveLocal(gameObject, to, Duration);
            yield return new WaitForSeconds(Duration);
            yield return new WaitForSeconds(ToStay);
            LeanTween.moveLocal(gameObject, from, Duration); 
            yield return new WaitForSeconds(Duration);
        }
    }
}
