/*
 * Plays the absorb effect on the parent player. It subscribes to the dew-eaten, level-up and
 * bubble events while enabled, and drives the Animator on the parent's AbsorbEffect child. The dew
 * and level-up handlers move the effect to a set height before cross-fading.
 */
using UnityEngine;

public class AbsorbEffect : MonoBehaviour
{
	Transform player;

	Animator anim;

	void OnEnable()
	{
		player = transform.parent;
		anim = player.Find("AbsorbEffect").GetComponent<Animator>();

		Dew.OnEatDewCompleted += EatDewCompleted;
		LevelController.OnChangeToBubble += OnChangeToBubble;
        PlayerBeginAnimation.OnPlayerLevelUp += OnPlayerLevelUp;
	}

	void OnDisable()
	{
		Dew.OnEatDewCompleted -= EatDewCompleted;
		LevelController.OnChangeToBubble -= OnChangeToBubble;
        PlayerBeginAnimation.OnPlayerLevelUp -= OnPlayerLevelUp;
    }

	void EatDewCompleted()
	{
		// The dew effect only starts from Idle, so a dew eaten while another effect is still
		// playing is ignored.
		if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
		{
			transform.localPosition = new Vector3(0,-0.14f,0);
			anim.CrossFade("吸收特效2", 0);	
		}
	}

    void OnPlayerLevelUp()
    {
        transform.localPosition = new Vector3(0, 0.2f, 0);
        anim.CrossFade("吸收特效1", 0,0);
    }

    void OnChangeToBubble()
    {
        transform.GetComponent<SpriteRenderer>().sprite = null;
        anim.CrossFade("Idle", 0, 0);
    }
}
