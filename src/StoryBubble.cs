/*
 * Keeps this object on the player bubble every physics step and, once StartBubble is called,
 * drains its Filled image by a third per second, hiding it when empty.
 */
using UnityEngine;
using UnityEngine.UI;


public class StoryBubble : MonoBehaviour {

	Transform PlayerBubbleTr;
	Image filled;
	bool isStart = false;

	void Start()
	{
		PlayerBubbleTr = GameObject.Find ("BJ").transform.Find ("玩家气泡");
		filled = transform.Find ("Filled").GetComponent<Image> ();
        filled.gameObject.SetActive (false);
	}
	void FixedUpdate()
	{

		transform.position = PlayerBubbleTr.position;
		if (isStart) {
            filled.fillAmount -= Time.fixedDeltaTime / 3;
			if (filled.fillAmount <= 0) {
				EndBubble ();
			}

        }

	}

	public void StartBubble()
	{
		isStart = true;
		filled.gameObject.SetActive (true);
	}

	public void EndBubble()
	{
		filled.gameObject.SetActive (false);
		isStart = false;
	}
}
