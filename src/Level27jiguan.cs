/*
 * Moves the platforms of one level when the player hops between leaves or turns into a bubble.
 * Each move runs as a coroutine that slides the named object along two fixed legs, and each move
 * is guarded by a bool so it runs once. jiguan1 and jiguan3 first make a leave trip when the
 * player steps off them. If the player is still aboard when the leave trip ends, it chains into
 * their second trip. The player transform is cached in Start and is read by the bubble handler and
 * at the end of every trip.
 */
using UnityEngine;
using System.Collections;

public class Level27jiguan : MonoBehaviour {

	Transform player;

	bool leaveJiguan1Played, jiguan1Played, leaveJiguan3Played, jiguan3Played, jiguan4Played, jiguan5Played;

	public GameObject jiguan1Go, jiguan3Go, jiguan4Go, jiguan5Go;

	public float moveSpeed=0.5f;

	void OnEnable()
	{
		PlayerExit.OnPlayerGoToNextLeaf += OnPlayerGoToNextLeaf;
		LevelController.OnChangeToBubble += LevelController_OnChangeToBubble;
	}

	void OnDisable()
	{
		PlayerExit.OnPlayerGoToNextLeaf -= OnPlayerGoToNextLeaf;
		LevelController.OnChangeToBubble -= LevelController_OnChangeToBubble;
	}

	// Use this for initialization
	void Start () {

		player = LevelController.instance.PlayerTr;
	}

	void OnPlayerGoToNextLeaf(Transform nextLeaf, Transform preLeaf)
	{
		if (preLeaf && preLeaf.name == "jiguan1" && !leaveJiguan1Played)
		{
			LeaveJiGuan1Animation();
		}

		// The arrival trip for jiguan1 is allowed only after its leave trip has been started;
		// jiguan3 follows the same rule below.
		if (nextLeaf && nextLeaf.name == "jiguan1" && !jiguan1Played && leaveJiguan1Played)
		{
			jiguan1Animation();
		}
		if (preLeaf && preLeaf.name == "jiguan3" && !leaveJiguan3Played)
		{
			LeaveJiGuan3Animation();
		}

		if (nextLeaf && nextLeaf.name == "jiguan3" && !jiguan3Played && leaveJiguan3Played)
		{
			jiguan3Animation();
		}
		if (nextLeaf && nextLeaf.name == "jiguan4" && !jiguan4Played)
		{
			jiguan4Animation();
		}

		if (nextLeaf && nextLeaf.name == "jiguan5" && !jiguan5Played)
		{
			jiguan5Animation();
		}
	}

	/// <summary>
	/// Turning into a bubble while standing on jiguan1 or jiguan3 moves that platform even though
	/// no leaf change happened. It runs the leave trip if that has not run, and otherwise the
	/// second trip, without checking that trip's played flag.
	/// </summary>
	void LevelController_OnChangeToBubble()
	{
		if (player.parent.name == "jiguan1")
		{
			if (!leaveJiguan1Played)
			{
				LeaveJiGuan1Animation();
			}
			else
			{
				jiguan1Animation();
			}
		}

		if (player.parent.name == "jiguan3")
		{
			if (!leaveJiguan3Played)
			{
				LeaveJiGuan3Animation();
			}
			else
			{
				jiguan3Animation();
			}
		}
	}

	void LeaveJiGuan1Animation()
	{
		leaveJiguan1Played = true;
		StartCoroutine(IEjiguanAnimation(jiguan1Go, new Vector3(7.76f, 5.19f, 0), new Vector3(5.27f, 5.62f, 0.8f), new Vector3(7.76f, 5.19f, 0.8f),jiguan1Animation));
	}

	void jiguan1Animation()
	{
		jiguan1Played = true;
		StartCoroutine(IEjiguanAnimation(jiguan1Go, new Vector3(2.16f, 5.19f, 0.8f), new Vector3(1.13f, 5.58f, 0.2f), new Vector3(2.16f, 5.19f, 0.2f)));
	}

	void LeaveJiGuan3Animation()
	{
		leaveJiguan3Played = true;
		StartCoroutine(IEjiguanAnimation(jiguan3Go, new Vector3(-2.42f, 2.78f, 0.3f), new Vector3(-2.58f, 0.93f, 0.9f), new Vector3(-2.42f, 2.78f, 0.9f), jiguan3Animation));
	}

	void jiguan3Animation()
	{
		jiguan3Played = true;
		StartCoroutine(IEjiguanAnimation(jiguan3Go, new Vector3(-2.71f, -1.96f, 0.9f), new Vector3(-2.83f, -4.46f, 0.0f), new Vector3(-2.71f, -1.96f, 0f)));
	}

	void jiguan4Animation()
	{
		jiguan4Played = true;
		StartCoroutine(IEjiguanAnimation(jiguan4Go, new Vector3(-10.12f, -5.59f, 0.2f), new Vector3(-11,-5.72f, 0.2f), new Vector3(-10.12f, -5.59f, 0.2f)));
	}

	void jiguan5Animation()
	{
		jiguan5Played = true;
		StartCoroutine(IEjiguanAnimation(jiguan5Go, new Vector3(-13.72f, -1.02f, 0.3f), new Vector3(-13.34f, 2.1f, 0.3f), new Vector3(-13.72f, -1.02f, 0.3f)));
	}

	/// <summary>
	/// Tweens the platform to firstTarget, snaps it to secondStart, then tweens it to secondTarget.
	/// Each leg lasts distance / moveSpeed, so the speed stays constant, and moveSpeed must be
	/// above zero. lastMethod runs only if the player is still parented to this platform when the
	/// second leg ends.
	/// </summary>
	IEnumerator IEjiguanAnimation(GameObject jiguan, Vector3 firstTarget, Vector3 secondTarget, Vector3 secondStart, System.Action lastMethod = null)
	{
		// Take the jiguan1 leave trip: its second leg runs from (7.76, 5.19, 0.8) to (5.27, 5.62,
		// 0.8), about 2.53 units. At moveSpeed 0.5 that takes about 5.05 s. Each wait equals its
		// tween's duration, so the next step starts when the leg finishes.
		float distance = Vector3.Distance(jiguan.transform.localPosition, firstTarget);
		LeanTween.moveLocal(jiguan, firstTarget, distance / moveSpeed);
		yield return new WaitForSeconds(distance / moveSpeed);

		// In every trip here secondStart differs from firstTarget only in z, or not at all. For
		// example, the jiguan1 leave trip snaps from z 0 to z 0.8.
		jiguan.transform.localPosition = secondStart;
		float distance2 = Vector3.Distance(secondTarget, secondStart);
		LeanTween.moveLocal(jiguan, secondTarget, distance2 / moveSpeed);
		yield return new WaitForSeconds(distance2 / moveSpeed);
		if (player.parent.name == jiguan.name)
		{
			Debug.Log("还在！！！！！");
			if (lastMethod != null)
			{
				Debug.Log("还在！！！！！,走下个方法！");
				lastMethod();
			}
		}
	}
}
