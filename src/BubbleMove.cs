/*
 * Pushes the bubble's Rigidbody2D each physics step, from device tilt on Android and iPhone and
 * from the Horizontal and Vertical axes elsewhere, only while LevelController allows movement.
 */
using UnityEngine;
using TouchScript.Gestures;
public class BubbleMove :MonoBehaviour
{

    Rigidbody2D G_rigid;
    Vector3 G_vec3Forword;
    float G_fMoveSpeed = 100;

    void Start()
    {
        G_rigid = transform.GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (!LevelController.instance.CanMove)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android
                        || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.acceleration.x != 0 || Input.acceleration.y != 0)
            {
                // Force scales with tilt, speed and the fixed step: a tilt x of 0.5 at a 0.02 s
                // step gives 0.5 × 100 × 0.02 = 1 unit of force on x.
                G_rigid.AddForce(new Vector2(Input.acceleration.x, Input.acceleration.y) * G_fMoveSpeed * Time.fixedDeltaTime);
            }
        }
        else
        {
            if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
            {
                G_rigid.AddForce(new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) * G_fMoveSpeed * Time.fixedDeltaTime);
            }
        }
    }
}
