/*
 * Tweens this object once to the local Destination over Duration seconds on Start.
 */
using UnityEngine;

public class LeafMoveSingle : MonoBehaviour
{
    public Vector3 Destination;
    public float Duration;
    void Start()
    {
        LeanTween.moveLocal(gameObject, Destination, Duration);
    }
}
