/*
 * While the player overlaps this trigger, it shrinks by 10% per physics step, grows the player by
 * 0.01 per axis, and destroys itself once its x scale drops below 0.2.
 */
using UnityEngine;

public class IndructWater : MonoBehaviour {

	private Transform PlayerTr;

	void Start () 
	{
		PlayerTr = GameObject.Find ("BJ/Water").transform.Find ("玩家");
	}

	void Update () 
	{

	}
		
	void OnTriggerStay2D(Collider2D other)
	{
		if (other.tag == "Player" || other.tag == "PlayerExit")
		{
			// Starting at scale 1, the x scale is 0.185 after 16 shrinks, so the 17th overlap step
			// destroys it.
			if (this.transform.localScale.x < 0.2f)
			{
				Destroy (this.gameObject);	
			}
			this.transform.localScale *= 0.9f;
			PlayerTr.localScale += Vector3.one * 0.01f;
		}
	}

}
