/*
 * Controls the snow cannon that the gunners man. It stays hidden until the Gopher reaches its
 * DEATH stage and the camera comes within 2 units. It then fires a snowball at the camera each
 * time shootTime passes while a gunner is up, and a ball that lands snows over the camera, shakes
 * it and costs 5 points. The second gunner death reported through DeathGunner awards the score,
 * plays the death animation and destroys the cannon 3 s later.
 */
using UnityEngine;

public class WickedCanon : Enemy {
	
	private enum StageType{NOT_ACTIVE, IDLE, THROW, DEATH};
	
	private const float cumSnowZPos = 1.1f;
	public AudioClip snowballInYourFaceSound;
	public GameObject camSnow;
	private float nextThrow;
	private bool throwed;
	private float throwedTime;
	public float snowFlightTime = 0.35f;

	private bool isDeathAnim;
	private float deathAnimTime;
	private float hitTime;
	private float shootTime; // Когда выстрелить
	public float shootTimeout; // Зажержка выстрела после того, как покажется туз.
	
	public GameObject snowBall;
	private Gunner[] gunners;
	private Gopher gopher;
	private int deathGunners; //Счетчик убитых тузов.
	private StageType state;
	
	// Use this for initialization
	void Start () {
		gunners = this.gameObject.GetComponentsInChildren<Gunner>();
		// Deactivating the tree hides the cannon and its gunners. Reactivating only the root keeps
		// this script's FixedUpdate running.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		gopher = FindObjectOfType(typeof(Gopher)) as Gopher;
	}
	
	public void SetThrowedStage() {
		state = StageType.THROW;
		shootTime = Time.time + Random.Range(4f, 8f);
	}
	
	public void ShowGunner() {
		// Counts gunners currently up and IDLE.
		int idleGunners = 0;
		foreach(Gunner gunner in gunners) {
			if (gunner && gunner.State == Gunner.Type.IDLE) {
				idleGunners++;
			}
		}
		// The rising gunner is not yet IDLE when it calls this, so zero means it is the only one
		// up. In that case, a shot time that has already passed is moved 1.5 s ahead instead of
		// firing at once.
		if (idleGunners == 0 && shootTime <= Time.time) { // Сразу не выкинем. 
			shootTime = Time.time + 1.5f;
		}
	}
	
	private bool IsGunnersShow() {
		if (gunners == null) {
			return false;
		}
		foreach(Gunner gunner in gunners) {
			if (gunner && gunner.State == Gunner.Type.IDLE) {
				return true;
			}
		}
		return false;
	}
	
	private bool CheckRadiusCursor() {
		float ccx = Camera.mainCamera.transform.position.x;
		float ccy = Camera.mainCamera.transform.position.y;
		// Same camera-distance test as the gunners use, but with a fixed 2-unit radius.
		if (Mathf.Sqrt(Mathf.Pow((ccx - enemyTransform.position.x), 2) + Mathf.Pow((ccy - enemyTransform.position.y), 2)) < 2f) {
			return true;
		}
		return false;
	}
	
	void FixedUpdate () {
		switch(state) {
			case StageType.NOT_ACTIVE:
				if (gopher.Stage == Gopher.StageType.DEATH) {
					if (CheckRadiusCursor()) {
						state = StageType.IDLE;
						gameObject.SetActiveRecursively(true);
						animation.Play();
					}
				}
				break;
			case StageType.IDLE:
				// IDLE lasts one step: it schedules a shot 5 to 8 s ahead and moves to THROW.
				shootTime = Time.time + Random.Range(5f, 8f);
				state = StageType.THROW;
				break;
			case StageType.THROW:
				if (Time.time > shootTime) {
					// With no gunner up, the state drops to IDLE, which reschedules the shot.
					if (IsGunnersShow()) {
						if (shootTime <= Time.time) { // Работает, только когда функции туза работают в FixedUpdate.
							ThrowSnowballVisible(); // Выстрел.
						}
					} else { // Просто из-за того, что можно кликнуть до того, как выстрелит
						state = StageType.IDLE;
					}
				}
				break;
			case StageType.DEATH:
				if (deathAnimTime <= Time.time && !isDeathAnim) {
					isDeathAnim = true;
					animation.Play("WickedCannonDeath");
				}
				break;
		}
	
		// hitTime is set when a ball is fired, and once the flight time has passed the camera gets
		// snow.
		if (throwed && hitTime != 0 && hitTime <= Time.time) {
			throwed = false;
			ShowCamSnow();
		}
	}
	
	void ThrowSnowballVisible() {
		// Nothing is fired while the cannon is off screen. shootTime is not advanced either, so
		// THROW retries every step.
		if (!renderer.isVisible) return;
		
		ParticleFactory.ShowParticle(gameObject, ParticleType.SMOG);
		
		GameObject snowBallObj = Instantiate(snowBall) as GameObject;
		snowBallObj.transform.position = enemyTransform.position;
		AnimationCurve xCurve = AnimationCurve.Linear(0, enemyTransform.position.x, snowFlightTime, Camera.mainCamera.transform.position.x);
		AnimationCurve yCurve = AnimationCurve.Linear(0, enemyTransform.position.y, snowFlightTime, Camera.mainCamera.transform.position.y);
		// The ball flies to the camera's x/y while its x/y scale grows from 0.5 to 4, so it seems
		// to come at the view.
		AnimationCurve zCurve = AnimationCurve.Linear(0, 1.12f, snowFlightTime, 1.11f);
		AnimationCurve xzScale = AnimationCurve.Linear(0, 0.5f, snowFlightTime, 4f);
		AnimationClip move = new AnimationClip();
		move.SetCurve(string.Empty, typeof(Transform), "localPosition.x", xCurve);
		move.SetCurve(string.Empty, typeof(Transform), "localPosition.y", yCurve);
		move.SetCurve(string.Empty, typeof(Transform), "localPosition.z", zCurve);
		move.SetCurve(string.Empty, typeof(Transform), "localScale.x", xzScale);
		move.SetCurve(string.Empty, typeof(Transform), "localScale.y", xzScale);
		snowBallObj.animation.AddClip(move, "move");
		snowBallObj.animation.Play("move");
		snowBallObj.collider.enabled = false;
		throwed = true;
		hitTime = Time.time + snowFlightTime;
		shootTime = Time.time + Random.Range(4f, 8f);
	}
	
	void ShowCamSnow() {
		if (!renderer.isVisible) return;
		GameObject camSnowObj = Instantiate(camSnow) as GameObject;
		camSnowObj.transform.parent = Camera.mainCamera.transform;
		// The snow is parented to the camera at z 1.1, in front of it, and removed after 5 s.
		camSnowObj.transform.localPosition = new Vector3(0, 0, cumSnowZPos);
		Destroy(camSnowObj, 5f);
		MainCamera.ShakeCamera();
        AudioFx.PlayAudioClip(camSnowObj, snowballInYourFaceSound);
        AddScore(-5);
	}
	
	#region LifeCircle
	public void DeathGunner() {
		deathGunners += 1;
		if (deathGunners == 2) {
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.WickedCannon, gameObject);
			
			HideCannon();
		}
	}
	
	void HideCannon() {
		AddScore(deathScore);
		die = true;
		state = StageType.DEATH;
		deathAnimTime = Time.time + 1f;
		Destroy(gameObject, 3f);
	}
	#endregion
}
