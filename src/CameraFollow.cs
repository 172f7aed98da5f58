/*
 * Runs a camera intro and then follows the player. In test mode it counts down on the UI text,
 * zooms the orthographic size down to 3 and eases toward targetPos. It then sends SetText to the
 * talk panel on HideLevel1 or enables movement. Otherwise it jumps straight to size 3 at
 * targetPos. After the intro, while the player lives and isMoving is false, it eases toward the
 * player plus a z offset, clamped to the screen bounds.
 */
using UnityEngine;
using UnityEngine.UI;


public class CameraFollow : MonoBehaviour
{
    public float smoothing = 0.05f;
    public Vector3 targetPos;
    public Transform targetTr;
    Vector3 followPos;
    public Transform FollowTarget;
    Vector3 offest;

    bool isComplete;
    Text countDownTime;
    /// <summary>
    /// The intro ends once this falls below -0.5, so starting from 3.25 it lasts about 3.75 s.
    /// </summary>
    public float countDownTimer = 3.25f;
    public bool isTest;

    public float XScreenMin = -9.18f;
    public float XScreenMax = 9.18f;
    public float YScreenMin = -5.18f;
    public float YScreenMax = 5.18f;
    Camera mainCamera;


    public bool isMoving;
    void Start()
    {
        FollowTarget = LevelController.instance.PlayerTr;
        // targetTr, when set, replaces targetPos; either way z comes from the camera's own local
        // z.
        if (targetTr)
            targetPos = new Vector3(targetTr.position.x, targetTr.position.y, transform.localPosition.z);
        else
            targetPos = new Vector3(targetPos.x, targetPos.y, transform.localPosition.z);
        countDownTime = GameObject.Find("Canvas/UserFace/CountDownTime").GetComponent<Text>();

        mainCamera=GetComponent<Camera>();
       
        // Only z is offset, to -45, so x and y track the target exactly.
        offest = new Vector3(0, 0, -45);
    }
    void Update()
    {
        if (!isComplete)
        {
            if (isTest)
            {
                if (countDownTimer >= -0.5f)
                {
                    countDownTimer -= Time.deltaTime;
                    // The cast truncates, and the label is hidden once the timer reaches 1, so it
                    // shows 3, 2 and 1.
                    countDownTime.text=((int)countDownTimer) + string.Empty;
                }
                else
                {
                    isComplete = true;
                    if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "HideLevel1")
                        GameObject.Find("Canvas/Talk").SendMessage("SetText");
                    else
                        LevelController.instance.CanMove = true;

                }
                if (countDownTimer <= 1)
                {
                    countDownTime.gameObject.SetActive(false);
                    // The size shrinks by 3 per second; easing toward targetPos starts only once
                    // it is 3 or less.
                    if (mainCamera.orthographicSize > 3)
                    {
                        mainCamera.orthographicSize -= Time.deltaTime * 3;
                    }
                    else
                    {
                        // A smoothing of 0.05 closes 5% of the gap per frame: from x 0 toward 10
                        // the first frame lands at 0.5, then the result is clamped to the screen
                        // bounds.
                        transform.position = new Vector3(Mathf.Clamp(Mathf.Lerp(transform.position.x, targetPos.x, smoothing), XScreenMin, XScreenMax), Mathf.Clamp(Mathf.Lerp(transform.position.y, targetPos.y, smoothing), YScreenMin, YScreenMax), transform.position.z);
                    }
                }
            }
            else
            {
                // Without test mode the intro is skipped in a single frame.
                mainCamera.orthographicSize = 3;
                transform.position = targetPos;
                isComplete = true;
                LevelController.instance.CanMove = true;
            }
        }
        // Following waits for the intro to finish, and isMoving pauses it so the tween from Moving
        // is not overwritten each frame.
        if (isComplete && LevelController.instance.isLive && !isMoving)
        {
            followPos = FollowTarget.position + offest;
            transform.position = new Vector3(Mathf.Clamp(Mathf.Lerp(transform.position.x, followPos.x, smoothing), XScreenMin, XScreenMax), Mathf.Clamp(Mathf.Lerp(transform.position.y, followPos.y, smoothing), YScreenMin, YScreenMax), transform.position.z); 
        }

    }
    public void Moving(Vector3 targetPos)
    {
        targetPos = new Vector3(targetPos.x, targetPos.y, transform.position.z);
        // When the one-second tween completes, isMoving is cleared and the per-frame follow in
        // Update resumes.
        LeanTween.move(gameObject,targetPos,1).setOnComplete(() => { isMoving=false; });
    }
}
