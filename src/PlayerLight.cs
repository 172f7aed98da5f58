/*
 * Keeps this light on the player's world position plus temp, and follows the bubble instead while
 * LevelController reports isAir. Start places it once. It then stays still until MainPanel's
 * camera-finished event sets isReady.
 */
using UnityEngine;


public class PlayerLight : MonoBehaviour
{
	public Vector3 temp;

	Transform player;//玩家身上物体
	Transform playerBubble;

	Transform camera;

	Vector3 pre;

	bool isReady;

	void Start()
	{
		player = LevelController.instance.PlayerTr;
		playerBubble = LevelController.instance.PlayerBubbleTr;
		camera = Camera.main.transform;
		transform.localPosition = player.position + temp;
		pre = transform.localPosition;

	}

	void OnEnable()
	{
		MainPanel.OnCameraFinishedAnimation += OnCameraFinishedAnimation;
	}

	void OnDisable()
	{
		MainPanel.OnCameraFinishedAnimation -= OnCameraFinishedAnimation;
	}

	void OnCameraFinishedAnimation()
	{
		isReady = true;
	}

	void Update()
	{
		if (!isReady)
		{
			return;
		}
		if (LevelController.instance.isAir)
		{
			transform.localPosition =playerBubble.position + temp;
		}
		else
		{
			transform.localPosition = player.position+ temp;
		}
	}
}
