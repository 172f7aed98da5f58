/*
 * Moves a leaf along a local spline built from PathPoint, or from the pathTr positions when
 * PathPoint is empty. The path repeats repeatCount times (-1 for endless), and the leaf can
 * optionally spin. When a leaf carrying the player nears the second-to-last point, the player
 * dies.
 */
using UnityEngine;

public class LeafMovePath : MonoBehaviour
{
    public Vector3[] PathPoint;
    public float Duration;
    public bool isRotate=true;
    public Transform[] pathTr;
    [HideInInspector]
    public bool isHavePlayer;
    public int repeatCount = -1;

    void Start()
    {
        if (PathPoint.Length == 0)
        {
            PathPoint = new Vector3[pathTr.Length];
            for (int i = 0; i < pathTr.Length;i++)
            {
                PathPoint[i] = pathTr[i].localPosition;

            }

        }

        LeanTween.moveSplineLocal(gameObject, PathPoint, Duration).setRepeat(repeatCount);
        if (isRotate)
        {
            LeanTween.rotateAround(gameObject, Vector3.forward, -180, Duration).setRepeat(-1);
        }
    }
    void Update()
    {
        // LeanTween splines use the first and last entries as control points, so the
        // second-to-last entry is where the path ends.
        if (isHavePlayer&&Vector3.Distance(transform.position, PathPoint[PathPoint.Length - 2]) < 1)
        {
            if (transform.Find("Player"))
            {
                if (!LevelController.instance.isLive)
                    return;
                LevelController.instance.PlayerDead(0);
                   
            }
            // Clearing the flag stops further checks until isHavePlayer is set again.
            isHavePlayer = false;
        }
    }
}
