/*
 * Drives one cannon gunner as a state machine stepped in FixedUpdate. While the main camera's x/y
 * is within theRadiusCUrsor, it counts down wantToHideTime, then sinks out of sight for 2 s and
 * rises again. Up and down moves are generated clips whose end event calls StopMoveAnimation,
 * which finishes the move and, on rising, notifies the WickedCanon. Every hit also sends it down,
 * and the second hit plays a death drop and reports the death to the canon.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class Gunner : Enemy {
	public enum Type {IDLE, WANTS_TO_HIDE_FROM_CURSOR, HIDING, HIDE, UPING, DEATH}
	private int shots;
	public Type State {set; get;}
	private int shotsToDeath = 2;
	public float theRadiusCUrsor = 0.5f;
	private WickedCanon canon;

	private float timeToShow;
	private float timeWantToHide; // Время до спрятаться.
	public float wantToHideTime;
	
	// Use this for initialization
	void Start() {
		State = Type.IDLE;
		// The gunner reports rises and deaths to this canon, so the scene must hold one.
		canon = FindObjectOfType(typeof(WickedCanon)) as WickedCanon;
		D.Assert(canon != null);
	}
	
	private void EnableCollider(bool enable) {
		gameObject.collider.enabled = enable;
	}
	
	/// <summary>
	/// Left empty so that only OnHit chooses which sound plays.
	/// </summary>
	public override void OnPlayHitSound() {
		
	}
	public override void OnHit() {
		this.PlayAudioSource(hitSound, null);
		EnableCollider(false);
		State = Type.HIDING;
		StartMoveAnimation(false);
		// Each hit pays deathScore divided by shotsToDeath in integer maths: a deathScore of 25
		// gives 12 per hit, 24 in all.
		AddScore(deathScore/shotsToDeath);
		shots += 1;
		if (shots >= shotsToDeath) {
			this.PlayAudioSource(deathSound, null);
			PlayDeathAnimation();
			canon.DeathGunner();
		}
	}
	
	private void PlayDeathAnimation() {
		State = Type.DEATH;
		
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName("wicked_death");
		
		// The keys hold y at its start value at 0 s and again at 0.8/3 ≈ 0.27 s, then end 1 unit
		// lower at 0.8 s. The x and z curves keep their values.
		float deathTime = 0.8f;
		AnimationCurve deathCurvesY = AnimationCurve.Linear(0, enemyTransform.localPosition.y, deathTime, enemyTransform.localPosition.y - 1f);
		deathCurvesY.AddKey(deathTime/3f, enemyTransform.localPosition.y);
		AnimationClip deathAnimation = new AnimationClip();
		deathAnimation.SetCurve(string.Empty, typeof(Transform), "localPosition.x", AnimationCurve.Linear(0, enemyTransform.localPosition.x, deathTime, enemyTransform.localPosition.x));
		deathAnimation.SetCurve(string.Empty, typeof(Transform), "localPosition.y", deathCurvesY);
		deathAnimation.SetCurve(string.Empty, typeof(Transform), "localPosition.z", AnimationCurve.Linear(0, enemyTransform.localPosition.z, deathTime, enemyTransform.localPosition.z));
		animation.AddClip(deathAnimation, "death");
		animation.Play("death");
		Destroy(gameObject, 1f);
	}
	
	void FixedUpdate() {
		switch (State) {
			case Type.IDLE:
				if (CheckRadiusCursor()) {
					State = Type.WANTS_TO_HIDE_FROM_CURSOR;
					timeWantToHide = Time.time + wantToHideTime;
				}
				break;
			case Type.WANTS_TO_HIDE_FROM_CURSOR:
				// Leaving the radius returns the gunner to IDLE, but the timer check below still
				// runs in this step, so an expired timer hides it anyway.
				if (!CheckRadiusCursor()) {
					State = Type.IDLE;
				}
                if (Time.time > timeWantToHide) { // Пора спрятаться.
                    StartMoveAnimation(false);
                    State = Type.HIDING;
                    EnableCollider(false);
                }
				break;
			// HIDING and UPING have no case here; StopMoveAnimation moves them on.
			case Type.HIDE:
				if (Time.time > timeToShow) {
					StartMoveAnimation(true);
					State = Type.UPING;
				}
				break;
		}
	}
	
	bool CheckRadiusCursor() {
		float ccx = Camera.mainCamera.transform.position.x;
		float ccy = Camera.mainCamera.transform.position.y;
		if (Mathf.Sqrt(Mathf.Pow((ccx - enemyTransform.position.x), 2) + Mathf.Pow((ccy - enemyTransform.position.y), 2)) < theRadiusCUrsor) {
			return true;
		}
		return false;
	}
	
	void StartMoveAnimation(bool up) {
		string animationName = up?"up":"down";
		// Each direction's clip is built once and then replayed. Its y values are baked from the
		// position at build time, so later moves repeat the same heights.
		if (animation[animationName] != null) {
			animation.Play(animationName);
			return;
		}
		float time = 0.2f;
		AnimationClip moveClip = new AnimationClip();
		moveClip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", AnimationCurve.Linear(0, enemyTransform.localPosition.x, time, enemyTransform.localPosition.x));
		moveClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", AnimationCurve.Linear(0, enemyTransform.localPosition.y, time, enemyTransform.localPosition.y + (up?1:-1) * 0.15f));
		moveClip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", AnimationCurve.Linear(0, enemyTransform.localPosition.z, time, enemyTransform.localPosition.z));
		AnimationEvent moveEndEvent = new AnimationEvent();
		moveEndEvent.functionName = "StopMoveAnimation";
		moveEndEvent.time = time;
		// At the clip end, 0.2 s, the event passes 1 for up or 0 for down.
		moveEndEvent.intParameter = up?1:0;
		moveClip.AddEvent(moveEndEvent);
		if (animation[animationName] != null) {
			animation.RemoveClip(animationName);
		}
        moveClip.name = animationName;
		animation.AddClip(moveClip, animationName);
		animation.Play(animationName);
	}
	
	void StopMoveAnimation(int up) {
		if (up == 1) {
			EnableCollider(true);
			canon.ShowGunner();
            // Чтоб он вверх не пытался сразу снова опуститься.
			State = Type.IDLE;
		} else {
			State = Type.HIDE;
			timeToShow = Time.time + 2f;
		}
	}
}
