/*
 * Fades this object's alpha to 0 over 0.3 s when Vanish is called.
 */
using UnityEngine;

public class DeathVanish : MonoBehaviour
{
    void Vanish()
    {
        LeanTween.alpha(gameObject, 0, 0.3f);
    }
}
