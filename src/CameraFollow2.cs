/*
 * Clamps a camera to bounds derived from the current level's background scale and eases it after
 * the player or FollowTarget. Start places it at the clamped player position, saved as playerTemp.
 * ShowBeginAnimation pans to the finish leaf and back to playerTemp, then sets FollowTarget and
 * notifies the main panel. Update eases toward the player while movement is allowed, and toward
 * FollowTarget whenever one is set, faster when that is the player's bubble.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class CameraFollow2 : MonoBehaviour
{
	//追随玩家的transhorm
    Transform player;
    public Transform FollowTarget;
    Vector3 playerTemp;
    public float XScreenMin = -9.18f;
    public float XScreenMax = 9.18f;
    public float YScreenMin = -5.18f;
    public float YScreenMax = 5.18f;
    public bool isFollowPlayer = true;

	// Use this for initialization
	void Start () 
	{
		player = LevelController.instance.PlayerTr;
        if (GameObject.Find("2DGame/LevelPrefabs" + LevelController.instance.playingLevel + "/Bg"))
        {
            // The bounds grow with the background's scale. At scale 1, x spans -4.25 to 4.25; at
            // scale 2 it spans -13.75 to 13.75. Y works the same way using 2.25 and 5.5.
            XScreenMin = -4.25f - 9.5f * (GameObject.Find("2DGame/LevelPrefabs" + LevelController.instance.playingLevel + "/Bg").transform.localScale.x - 1);
            XScreenMax = 4.25f + 9.5f * (GameObject.Find("2DGame/LevelPrefabs" + LevelController.instance.playingLevel + "/Bg").transform.localScale.x - 1);
            YScreenMin = -2.25f - 5.5f * (GameObject.Find("2DGame/LevelPrefabs" + LevelController.instance.playingLevel + "/Bg").transform.localScale.y - 1);
            YScreenMax = 2.25f + 5.5f * (GameObject.Find("2DGame/LevelPrefabs" + LevelController.instance.playingLevel + "/Bg").transform.localScale.y - 1);
        }
        // Only the camera's own z is kept. x and y start out clamped, and this point is where the
        // intro pan returns.
        playerTemp = new Vector3(Mathf.Clamp(player.position.x, XScreenMin, XScreenMax), Mathf.Clamp(player.position.y, YScreenMin, YScreenMax), transform.position.z);
        transform.position = playerTemp;
        Vector3 targetTemp = player.position;
        if (!isFollowPlayer)
        {
            targetTemp = FollowTarget.position;
           
        }
	}
    //开始动画
    public void ShowBeginAnimation()
    {
        StartCoroutine(BeginAnimation());
    }
    /// <summary>
    /// Pans at 10 units per second. A clamped finish 20 units from playerTemp takes 2 s out, holds
    /// 1.5 s, and returns in 1.4 s (70% of the outbound time).
    /// </summary>
    IEnumerator BeginAnimation()
    {
        //获取终点
        Transform finish = GameObject.Find("2DGame/LevelPrefabs" + LevelController.instance.playingLevel + "/LotusLeaf/荷叶Finish").transform;
        //约束终点到镜头内
        Vector3 finishTemp = new Vector3(Mathf.Clamp(finish.position.x, XScreenMin, XScreenMax), Mathf.Clamp(finish.position.y, YScreenMin, YScreenMax), transform.position.z);
        //计算距离
        float distance = Vector3.Distance(finishTemp, playerTemp);
        //计算时间
        float timer = distance / 10f;
        //镜头移动到终点
        LeanTween.move(gameObject, finishTemp, timer);
        //等待
        yield return new WaitForSeconds(timer);
        yield return new WaitForSeconds(1.5f);
        //镜头移动玩家
        LeanTween.move(gameObject, playerTemp, timer * 0.7f);
        yield return new WaitForSeconds(timer * 0.7f);
        // Assigned only when empty, so a FollowTarget set earlier is kept after the intro.
        if (FollowTarget == null)
        {
            FollowTarget = player;
        }
        MainPanel mainPanel = UIManager.Instance .GetPanelScript<MainPanel>(UIPanelType.MainPanel);
        // Runs only after the return pan's wait, so the panel is notified once the camera is back
        // over the player.
        mainPanel.OnCameraFinishBeginAnimation();
    }
	// Update is called once per frame
	void Update () 
	{
        if (LevelController.instance.CanMove)
        {
            transform.position = new Vector3(Mathf.Clamp(Mathf.Lerp(transform.position.x, player.position.x, 0.05f), XScreenMin, XScreenMax), Mathf.Clamp(Mathf.Lerp(transform.position.y, player.position.y, 0.05f), YScreenMin, YScreenMax), transform.position.z);
        }
        // This lerp runs after the player one, so when movement is allowed and a target is set,
        // both pull the camera in the same frame.
        if (FollowTarget)
        {
            transform.position = new Vector3(Mathf.Clamp(Mathf.Lerp(transform.position.x, FollowTarget.position.x, 0.05f), XScreenMin, XScreenMax), Mathf.Clamp(Mathf.Lerp(transform.position.y, FollowTarget.position.y, 0.05f), YScreenMin, YScreenMax), transform.position.z);
            // For the bubble, a second lerp at 0.2 follows the 0.05 one, closing about 24% of the
            // gap per frame instead of 5%.
            if (FollowTarget == LevelController.instance.PlayerBubbleTr)
            {
                transform.position = new Vector3(Mathf.Clamp(Mathf.Lerp(transform.position.x, FollowTarget.position.x, 0.2f), XScreenMin, XScreenMax), Mathf.Clamp(Mathf.Lerp(transform.position.y, FollowTarget.position.y, 0.2f), YScreenMin, YScreenMax), transform.position.z);
            }
        }
	}
}
