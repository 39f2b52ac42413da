/*
 * Runs a frozen mammoth that waits with its collider off until Run is called. Run enables the
 * collider, plays a roar and the run sound on a child object, starts the run animation and pushes
 * the body left. From then on, FixedUpdate repeats the roar every 2 s and destroys the mammoth
 * once its world x falls below -8.5. A hit only adds score and an achievement.
 */
using UnityEngine;

public class Mammoth : Enemy {

	public AudioClip	runSound;
	float				roarNextTime;
	GameObject			soundObject;
	// Use this for initialization
	void Start () {
	collider.enabled = false;
		// The run sound gets its own child object with an AudioSource, separate from the mammoth's
		// own.
		soundObject = new GameObject("RunSound");
		soundObject.transform.parent = enemyTransform;
		soundObject.AddComponent("AudioFx");
		soundObject.AddComponent("AudioSource");
	}

	void FixedUpdate () {
		// roarNextTime stays 0 until Run sets it, so 0 means the roar timer is off.
		if (roarNextTime != 0 && roarNextTime < Time.time) {
			roarNextTime = Time.time + 2.0f;
			PlayAudioSource(null, null);
		}
		if (enemyTransform.position.x < -8.5f) {
			Destroy(gameObject, 1.15f);
		}
	}

	public void Run() {
		// enabled is this component's own flag, so the collider turns on only if the script is
		// enabled.
		collider.enabled = enabled;
		PlayAudioSource(null, null);
		roarNextTime = Time.time + 2.0f;
		AudioFx.PlayAudioSource(soundObject,  runSound);
		Anim.Play("run");
		rigidbody.AddForce(Vector3.left * 30);
		AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.DefrostMamont, this.gameObject);
	}

	public override void OnHit() {
		AddScore(deathScore);
		AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInMamont, this.gameObject);
	}
}
