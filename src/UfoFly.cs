/*
 * Runs a UFO that loops its legacy flight animation and fly sound for durationAnim seconds, then
 * rises 3 units in 1.5 s and destroys itself through an animation event. If it is hit first, it
 * scores, switches to its broken sprite and sound, and a built 2 s clip carries it toward
 * positionCastle. That clip's event calls DestroyUFO, which hides the UFO, spawns an explosion and
 * destroys the UFO after 3 s. The explosion's "boom" frame wrecks the named castle and spawns the
 * snowman spawner.
 */
using UnityEngine;

public class UfoFly : Enemy {

	/// <summary>
	/// state defaults to fly. FixedUpdate checks only for fly, so after broken or fly_up the timer
	/// no longer acts.
	/// </summary>
	enum State {
		fly = 0,
		fly_up,
		broken
	};

	public string castleName;
	public GameObject explosionObj;
	public Vector3 positionCastle;
	public GameObject snowmanSpawner;
	public AudioClip shipFlySound;
	public AudioClip shipBrokenSound;
	public Vector3 snowmanSponerPos;
	public float speedUp = 1.9f;
	public float durationAnim = 7.0f;
	GameObject explosion;
	float timeStartAnim;
	State state;

	// Use this for initialization
	void Start () {
		Anim.Play("alien_in_ufo");
		animation.Play();
		animation.wrapMode = WrapMode.Loop;
		timeStartAnim = Time.time;
		audio.loop = true;
		PlayAudioSource(shipFlySound, null);
	}
	
	void FixedUpdate () {
		// For example, with durationAnim 7 and a start at t = 10, the first step after t = 17
		// starts the rise.
		if(state == State.fly && timeStartAnim + durationAnim < Time.time) {
			state = State.fly_up;
			animation.Stop();
			FlyUp();
		}
	}
	
	void FlyUp() {
		// The curves start from the current local position, so the rise begins wherever the flight
		// loop stopped.
		AnimationCurve curveX = AnimationCurve.Linear(0f, enemyTransform.localPosition.x, 1.5f, enemyTransform.localPosition.x);
		AnimationCurve curveY = AnimationCurve.Linear(0f, enemyTransform.localPosition.y, 1.5f, enemyTransform.localPosition.y + 3.0f);
		AnimationCurve curveZ = AnimationCurve.Linear(0f, enemyTransform.localPosition.z, 1.5f, enemyTransform.localPosition.z);
		AnimationClip clip_fly_up = new AnimationClip();
		clip_fly_up.name = "fly_up";
		clip_fly_up.SetCurve("", typeof(Transform), "localPosition.x", curveX);
		clip_fly_up.SetCurve("", typeof(Transform), "localPosition.y", curveY);
		clip_fly_up.SetCurve("", typeof(Transform), "localPosition.z", curveZ);
		
		AnimationEvent evt = new AnimationEvent();
		// The event sits at the clip's end, so FlyUpEnd is called by name once the rise finishes.
		evt.time = 1.5f;
		evt.functionName = "FlyUpEnd";
		clip_fly_up.AddEvent(evt);

		animation.AddClip(clip_fly_up, clip_fly_up.name);
		// Loop mode is cleared so that this clip plays once and reaches its event.
		animation.wrapMode = WrapMode.Default;
		animation.Play(clip_fly_up.name);

	}

	void FlyUpEnd() {
		Destroy(gameObject);
	}

	void DestroyUFO() {
		// The explosion is parented to the UFO's parent rather than the UFO, so it still plays
		// while the UFO is inactive.
		gameObject.active = false;
		DetonationAnim();
		Destroy(gameObject, 3);
	}
	
	void DetonationAnim() {
		explosion = Instantiate(explosionObj) as GameObject;
		explosion.transform.parent = enemyTransform.parent;
		explosion.transform.localPosition = enemyTransform.localPosition;
		tk2dAnimatedSprite anim = explosion.GetComponent<tk2dAnimatedSprite>();
		// The completion handler destroys the explosion, and the frame event handler reacts to the
		// "boom" frame.
		anim.animationCompleteDelegate = ExplosionAnimationComplete;
		anim.animationEventDelegate = OnTriggerExplosion;
		anim.Play();
	}

	void OnTriggerExplosion(tk2dAnimatedSprite sprite, 
	                	    tk2dSpriteAnimationClip clip,
	                        tk2dSpriteAnimationFrame frame,
	                         int i) {
		// eventInfo is the string set on the sprite animation frame, and only "boom" is handled.
		switch (frame.eventInfo) {
		case "boom":
			GameObject castle = GameObject.Find( castleName );
			// Deactivating everything and then reactivating only the root leaves the castle on
			// with all of its children off.
			castle.SetActiveRecursively( false );
			castle.active = true;

 			// Passing true includes inactive children. The break stops at the first one tagged
 			// castleName, so only one child plays "destroy" and the spawner is created only once.
 			MonoBehaviour[] objs = castle.GetComponentsInChildren<MonoBehaviour>(true);
			foreach (MonoBehaviour i_obj in objs) {
				if (i_obj.CompareTag(castleName)) {
					i_obj.gameObject.active = true;
					tk2dAnimatedSprite anim = i_obj.GetComponent<tk2dAnimatedSprite>();
					anim.Play( "destroy" );
					SnowmanRunFromCastle();
					break;
				}
			}
			break;
		}
	}

	void SnowmanRunFromCastle() {
		// The spawner is placed at the world position snowmanSponerPos with no rotation.
		Instantiate(snowmanSpawner, snowmanSponerPos, Quaternion.identity );
	}
	
	public void ExplosionAnimationComplete(tk2dAnimatedSprite sprite, int clipId) {
		Destroy(explosion);
	}

	public override void OnHit() {
		AddScore(deathScore);
		// The broken sound loops on the same source as the fly sound.
		audio.loop = true;
		PlayAudioSource(shipBrokenSound, null);
		animation.Stop();
		Anim.Play("ufo_broken");
		collider.enabled = false;
		state = State.broken;

		// Target x and y are relative to the parent's local position.
		AnimationCurve curveX = AnimationCurve.Linear(0f, enemyTransform.localPosition.x, 2.0f, positionCastle.x - enemyTransform.parent.localPosition.x);
		AnimationCurve curveY = AnimationCurve.Linear(0f, enemyTransform.localPosition.y, 2.0f, positionCastle.y - enemyTransform.parent.localPosition.y);
		AnimationCurve curveZ = AnimationCurve.Linear(0f, enemyTransform.localPosition.z, 2.0f, positionCastle.z - enemyTransform.localPosition.z);
		AnimationClip clip_destroy = new AnimationClip();
		clip_destroy.name = "destroy";
		clip_destroy.SetCurve("", typeof(Transform), "localPosition.x", curveX);
		clip_destroy.SetCurve("", typeof(Transform), "localPosition.y", curveY);
		clip_destroy.SetCurve("", typeof(Transform), "localPosition.z", curveZ);

		AnimationEvent evt = new AnimationEvent();
		// The event fires at the 2 s end of the clip and calls DestroyUFO by name.
		evt.time = 2.0f;
		evt.functionName = "DestroyUFO";
		clip_destroy.AddEvent(evt);

		animation.AddClip(clip_destroy, clip_destroy.name);
		animation.wrapMode = WrapMode.Default;
		animation.Play(clip_destroy.name);

		AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInUFO, this.gameObject);
	}
}
