/*
 * Runs Santa's sleigh pulled by deer. Start counts the Deer children and schedules a sound 3 s
 * later. FixedUpdate replays the sound every 3 s while the sleigh is within x ±10, and stops it
 * once on leaving. Each hit kills the last remaining deer. When none are left, Santa's sprite
 * changes, a VioletGift is enabled, and the sleigh falls and dies.
 */
using UnityEngine;

public class SantaWithDeers : Enemy {

	public float speed;
	public GameObject santa;
	tk2dSprite santaSprite;
	int deersCounter;
	public GameObject[] deerObjs;


	float timePlaySound;
	bool isSoundStopped;

	void Start () {
		santaSprite = santa.GetComponent<tk2dSprite>();	
		// deersCounter comes from the Deer children, but OnHit indexes deerObjs, so the array must
		// hold that many deer.
		deersCounter = GetComponentsInChildren<Deer>().Length;
		timePlaySound = Time.time + 3.0f;
	}
	
	void FixedUpdate () {

		// Beyond |x| 10 the sound is stopped once and stays off until the sleigh is back.
		bool outside = transform.position.x < -10 || enemyTransform.position.x > 10;
		if (!isSoundStopped && outside) {
			isSoundStopped = true;
			StopAudioSource();
		} else if (!outside) {
			isSoundStopped = false;
			if (timePlaySound != 0 && timePlaySound < Time.time) {
				timePlaySound = Time.time + 3.0f;
				PlayAudioSource(null, null);
			}
		}
	}

	public override void OnHit() {
		// With 3 deer, the hits kill deerObjs[2], then [1], then [0]. The third hit brings the
		// counter to 0 and starts Santa's death.
		deerObjs[deersCounter-1].GetComponent<Deer>().Die();
		deersCounter--;
		if(deersCounter <= 0) {
			santaSprite.spriteId = santaSprite.GetSpriteIdByName("santa_death");

			((VioletGift)FindObjectOfType(typeof(VioletGift))).Enable(true);

			Fall(1.5f, "fall", -2.5f);
			Death(1.0f);

			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInSanta, this.gameObject);
		}
	}

	/// <summary>
	/// Only hiding is handled: the base call runs and Santa's separate sprite renderer is also
	/// turned off. A request to show is ignored.
	/// </summary>
	public override void Visible(bool isVisible) {

		if (!isVisible) {
			base.Visible(isVisible);
			santaSprite.renderer.enabled = false;
		}

	}
}
