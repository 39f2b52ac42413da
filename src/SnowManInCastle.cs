/*
 * Runs a snowman that comes out of a castle on DoExitAnimation and can be hit only while idle. The
 * tk2d completion callback moves through the states: after exit it idles, and after hit OnHit
 * plays "in" and Death(2) is called. When "in" ends, messageObject's collider is turned back on;
 * it was turned off while the snowman was out.
 */
using UnityEngine;

public class SnowManInCastle : Enemy {

	/// <summary>
	/// The values start at 1, so the default state of 0 matches no case, and completions before
	/// DoExitAnimation are ignored.
	/// </summary>
	private enum State {
		anim_exit = 1,
		anim_in,
		anim_idle,
		anim_hit,
		anim_death
	}

	public AudioClip inSound;
	public AudioClip outSound;
	public GameObject castleTable;

	State state;

	// Use this for initialization
	void Start () {
		Anim.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(AnimationComplete);
		collider.enabled = false;
	}

	public void DoExitAnimation() {
		messageObject.collider.enabled = false;
		PlayAudioClip(outSound);

		Anim.Play("exit");
		Anim.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(AnimationComplete);
		collider.enabled = true;
		state = State.anim_exit;
	}
	
	public void DoHitAnimation() {
		// Hits during exit, in or death are ignored, and the achievement is recorded only for an
		// accepted hit.
		if (state == State.anim_idle) {
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInCastleOwner, this.gameObject);
			Anim.Play("hit");
			collider.enabled = false;
			state = State.anim_hit;
		}
	}
	
	private void AnimationComplete(tk2dAnimatedSprite sprite, int clipId) {
		switch (state) {
		case State.anim_exit:
			state = State.anim_idle;
			Anim.Play("idle");
			break;
		case State.anim_hit:
			// OnHit leaves state at anim_in, so the "in" clip's end still frees the message object.
			state = State.anim_death;
			OnHit();
			Death(2);
			break;
		case State.anim_in:
			messageObject.collider.enabled = true;
			break;
		}
	}

	
	public override void OnHit() {
		PlayAudioSource(inSound, null);
		state = State.anim_in;
		Anim.Play("in");
		collider.enabled = false;
	}
	
	/// <summary>
	/// True only while the snowman is idling outside.
	/// </summary>
	public bool isOutside() {
		return state == State.anim_idle;
	}

}
