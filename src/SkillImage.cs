/*
 * Drives the form-change skill button: a tap switches the player's form, then a radial fill
 * follows the player's bubble and drains over GameTemp's SkillAirTime, after which the player is
 * turned back and a cooldown starts. The cooldown drains a second fill and counts down whole
 * seconds; when it ends the button is re-enabled with a particle burst and a sound. Pausing
 * freezes both timers.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkillImage : MonoBehaviour {

	Image filled;
	Image coldFilled;

	bool isStart = false;
    bool isStartSkillCold = false;

	public float preSkillCold;//每一次需要的冷却时间
	float skillCold = 30;
	Text SkillColdText;
	void Start()
	{
        // The inspector value is overridden: 15 s cooldown in level 10, 30 s elsewhere.
        if (LevelController.instance.playingLevel == 10)
        {
            this.preSkillCold = 15;
        }
        else
        {
            this.preSkillCold = 30;
        }
        this.skillCold = this.preSkillCold;
       

		filled = GameObject.Find ("SkillCanvas").transform.Find ("Filled").GetComponent<Image> ();
		filled.gameObject.SetActive (false);

		coldFilled = transform.Find ("SkillFilled").GetComponent<Image> ();
		coldFilled.gameObject.SetActive (false);

		SkillColdText = transform.Find ("Text").GetComponent<Text> ();
		SkillColdText.text = string.Empty;

	}
	public void ChangeForm ()
    {
        if (LevelController.instance.isPause)
        {
            return;
        }
        if (!LevelController.instance.isLive)
        {
            return;
        }
        if (!LevelController.instance.CanMove)
        {
            return;
        }
        if (LevelController.instance.isResult)
        {
            return;
        }
		LevelController.instance.ChangeForm ();
        // If the player object is still active after the switch, the bubble fill and button lock
        // are not started.
        if (LevelController.instance.PlayerGo.activeInHierarchy)
        {
            return;
        }
		GetComponent<Image> ().sprite = Resources.Load ("Image/液态", typeof(Sprite)) as Sprite;
		isStart = true;
		filled.gameObject.SetActive (true);
		filled.fillAmount = 1;
		// The fill is scaled to five times the player's world size (local x times parent x), e.g.
		// 0.3 gives 1.5.
		float size = LevelController.instance.PlayerTr.localScale.x* LevelController.instance.PlayerTr.parent.localScale.x;
		filled.transform.localScale = new Vector3 (size*5, size*5, size*5);

		GetComponent<Button>().interactable = false;

	}
	void Update()
	{
        if (LevelController.instance.isPause)
        {
            return;
        }
		if (isStart)
		{
			filled.transform.position = LevelController.instance.PlayerBubbleTr.position;
			filled.fillAmount-= Time.deltaTime/ GameTemp.instance.SkillAirTime;
			if (filled.fillAmount <= 0)
			{
				LevelController.instance.ChangeToWater();
				EndBubble();
			}
		}
        if (isStartSkillCold)
        {
            skillCold -= Time.deltaTime;
            // skillCold starts at preSkillCold, so fill and number stay in step: with 30 s, after
            // 12 s the label shows 18 and the fill is 0.6.
            coldFilled.fillAmount -= Time.deltaTime / preSkillCold;
            SkillColdText.text = Mathf.RoundToInt(skillCold)+string.Empty;
			if (skillCold <= 0)
			{
				EndSkillCold ();
			}
        }

	}

	public void EndBubble()
	{
        GetComponent<Image> ().sprite = Resources.Load ("Image/气态", typeof(Sprite)) as Sprite;
        filled.gameObject.SetActive (false);
        isStart = false;
        filled.gameObject.SetActive (false);
        coldFilled.gameObject.SetActive (true);
        coldFilled.fillAmount = 1;

        isStartSkillCold = true;
	}
    public void EndSkillCold()
    {
		skillCold = preSkillCold;


        coldFilled.gameObject.SetActive (false);
        isStartSkillCold = false;
		SkillColdText.text = string.Empty;
        coldFilled.transform.parent.Find ("Particle System").GetComponent<ParticleSystem> ().Play (true);
		 AudioControler.instance.PlaySound ("SkillFinish");
        GetComponent<Button>().interactable = true;
    }
}
