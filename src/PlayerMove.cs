/*
 * Moves the player's Rigidbody2D from tilt on Android and iPhone, and from the Horizontal and
 * Vertical axes elsewhere. FixedUpdate adds force only while LevelController allows movement, the
 * player is alive, and the game is not paused or in result. It keeps the last non-zero input as
 * moveDirection. AddForce, reached through SendMessage, turns that direction into a fixed push.
 * ClampScale keeps the player's size within bounds relative to its leaf and resizes the caihong
 * trail to match.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {

    /// <summary>
    /// Set in Awake; PlayerExit calls SetVelocityZero and ClampScale through it.
    /// </summary>
    public static PlayerMove _instance;
    public Rigidbody2D G_rigid;
    public float G_fMoveSpeed = 1;
    private Vector3 G_vec3Forword;
    private bool G_bIsOpenAccelerat = true;
    private Vector2 moveDirection;

    [HideInInspector]
    public float XScreenMin = -14;
    [HideInInspector]
    public float XScreenMax = 14;
    [HideInInspector]
    public float YScreenMin = -8;
    [HideInInspector]
    public float YScreenMax = 8;

    public ParticleSystem tuowei;

    void Awake() {
        _instance = this;
    }

    // Use this for initialization
    void Start() {
        tuowei.Stop();
        PlayerController pc = (PlayerController)UIController.instance.GetControllerByUIPanelType(UIControllerType.PlayerController);
        pc.RegisterPanel(this.gameObject);
        // Read from the component here, which overrides any value assigned in the Inspector.
        G_rigid = this.GetComponent<Rigidbody2D>();
    }

    public void SetVelocityZero() {
        transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    /// <summary>
    /// Reached by SendMessage from Pass and PlayerExit. Only the signs of moveDirection count, so
    /// any input gives one of eight directions at a fixed strength; e.g. (0.3, -0.9) becomes (1,
    /// -1), a force of (25, -25). A zero direction adds no force.
    /// </summary>
    void AddForce() {
        if (LevelController.instance.isResult) {
            return;
        }

        float x = 0, y = 0;

        if (moveDirection.x > 0) {
            x = 1;
        }
        if (moveDirection.x < 0) {
            x = -1;
        }
        if (moveDirection.y > 0) {
            y = 1;
        }
        if (moveDirection.y < 0) {
            y = -1;
        }

        G_rigid.AddForce(new Vector2(x, y) * 25);
    }

    public void ClampScale() {
        // Limits are in local scale, divided by the leaf's scale so the size on screen stays
        // between 0.2 and 0.5 (0.1 and 0.6 on shrink levels); e.g. a leaf scaled 2 gives local
        // limits of 0.1 to 0.25.
        float minScale = 0.2f / transform.parent.localScale.x;
        float maxScale = 0.5f / transform.parent.localScale.x;
        if (LevelController.instance.isShrinkLevel) {
            minScale = 0.1f / transform.parent.localScale.x;
            maxScale = 0.6f / transform.parent.localScale.x;
        }

        transform.localScale = new Vector3(
            Mathf.Clamp(transform.localScale.x, minScale, maxScale),
            Mathf.Clamp(transform.localScale.y, minScale, maxScale),
            Mathf.Clamp(transform.localScale.z, minScale, maxScale));

        // While tuowei1 is active, the trail widths are left as they are.
        if (transform.Find("tuowei1").gameObject.activeInHierarchy) {
            return;
        }

        // Widths follow the on-screen size relative to 0.2; e.g. a size of 0.4 gives a start width
        // of 0.3 and an end width of 0.15.
        transform.Find("caihong").GetComponent<TrailRenderer>().startWidth = 0.15f * (transform.parent.localScale.x * transform.localScale.x) / 0.2f;
        transform.Find("caihong").GetComponent<TrailRenderer>().endWidth = 0.075f * (transform.parent.localScale.x * transform.localScale.x) / 0.2f;
    }

    void FixedUpdate() {

        // If any of these four checks fails, input is ignored for this step.
        if (!LevelController.instance.CanMove) {
            return;
        }


        if (LevelController.instance.isResult) {
            return;
        }

        if (!LevelController.instance.isLive) {
            return;
        }

        if (LevelController.instance.isPause) {
            return;
        }


        if (G_bIsOpenAccelerat) {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                G_vec3Forword = new Vector3(Input.acceleration.x, Input.acceleration.y, 0);
                if (Input.acceleration.x != 0 || Input.acceleration.y != 0) {
                    // moveDirection keeps the last non-zero tilt, so a later AddForce pushes the
                    // way the player last moved even after input stops.
                    moveDirection = Input.acceleration;
                    // Scaled by the speed and the step length; e.g. tilt (0.5, 0) at a 0.02 s step
                    // with speed 1 adds (0.01, 0).
                    G_rigid.AddForce(new Vector2(Input.acceleration.x, Input.acceleration.y) * G_fMoveSpeed * Time.fixedDeltaTime);
                    tuowei.Play();
                } else {
                    tuowei.Stop();
                }

            } else {
                G_vec3Forword = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
                if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0) {
                    moveDirection = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
                    G_rigid.AddForce(new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) * G_fMoveSpeed * Time.fixedDeltaTime);
                    tuowei.Play();
                } else {
                    tuowei.Stop();
                }
            }
        }

    }
}
