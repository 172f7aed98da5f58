/*
 * Gives a fish a random scale from 0.3 to 0.51, turns it to face destion and tweens it there over
 * time. AgainstDirection sends it to double its starting local position in half that time.
 */
using UnityEngine;

public class FishMoveSingle : MonoBehaviour
{
    public Vector3 destion;
    public float time;

    Vector3 previous;
    void Start()
    {
        previous = transform.localPosition;
        float RandomScale = Random.Range(0.3f, 0.51f);
        transform.localScale = new Vector3(RandomScale, RandomScale, RandomScale);
        SetDestination(gameObject, destion, time);
    }
    public void AgainstDirection()
    {
        SetDestination(gameObject, new Vector3(previous.x * 2, previous.y * 2, previous.z * 2), time / 2);
    }
    void SetDestination(GameObject go, Vector3 position, float time)
    {
        Vector3 newPosition = new Vector3(position.x, position.y, go.transform.position.z);
        Vector2 v1 = Vector3.up;
        Vector2 v2 = newPosition - go.transform.position;
        // The angle from up is unsigned, 0 to 180, and is negated for targets to the right so the
        // sprite's up axis points along the motion. A target straight to the right gives -90.
        float angle = Vector3.Angle(v1,v2);
        angle = newPosition.x - go.transform.position.x > 0 ? -angle : angle;
        go.transform.eulerAngles = new Vector3(0, 0, angle);
        LeanTween.move(go, newPosition, time);
    }
}
