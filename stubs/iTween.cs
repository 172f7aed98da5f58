// Stand-in for iTween: ShakeScale is a visual shake that leaves no lasting state, so here it does nothing.
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static void ShakeScale(GameObject target, Vector3 amount, float time) { }
}
