/*
 * Runs a skull whose red eyes switch on and off after random waits. Shooting it while the eyes
 * glow plays its animation, costs 5 points and spawns a snowball on it. Shooting it while the eyes
 * are dark breaks it instead. Breaking it reports to any MineSpawner, moves the skull and jaw
 * graphics into two falling fragments, and hides and kills this object.
 */
using UnityEngine;

public class Skull : Enemy {
	public GameObject skull;
	public GameObject oneEye;
	public GameObject secondEye;
	public GameObject jaw;
	public Vector3 brokenBallPosition;
	public GameObject fallingSkullPart;
	public GameObject snowBall;
	public Vector2 withRedEyesTimeInterval;
	public Vector2 kindTimeInterval;
	
	private bool eyesOn;
	private float lightEyes;
	private float turnOffEyes;

	void Start() {
		oneEye.active = false;
		secondEye.active = false;
		// The first glow starts after a random wait drawn between kindTimeInterval.x and .y
		// seconds.
		lightEyes = Time.time + Random.Range(kindTimeInterval.x, kindTimeInterval.y);
	}
	
	void FixedUpdate() {
		// The eyes stop toggling once die is set.
		if (die) return;
		if (!eyesOn && Time.time > lightEyes) {
			oneEye.active = true;
			secondEye.active = true;
			turnOffEyes = Time.time + Random.Range(withRedEyesTimeInterval.x, withRedEyesTimeInterval.y);
			eyesOn = true;
		}
		if (eyesOn && Time.time > turnOffEyes) {
			oneEye.active = false;
			secondEye.active = false;
			lightEyes = Time.time + Random.Range(kindTimeInterval.x, kindTimeInterval.y);
			eyesOn = false;
		}
	}
	
	public override void OnPlayHitSound() { }
	
	public override void OnHit() {
		if (eyesOn) {
			this.PlayAudioSource(hitSound, null);
			animation.Play();
			AddScore(-5);
			SnowBall();
		} else {
			MineSpawner mineSpawner = FindObjectOfType(typeof(MineSpawner)) as MineSpawner;
			if (mineSpawner != null) {
				// The achievement is marked only when SkullDied returns true.
				if (mineSpawner.SkullDied()) {
					AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.SkullsOnFences, gameObject);
				}
			}
	
			GameObject skullPart = Instantiate(fallingSkullPart) as GameObject;
			GameObject jawPart = Instantiate(fallingSkullPart) as GameObject;
			skullPart.transform.parent = enemyTransform.parent;
			jawPart.transform.parent = enemyTransform.parent;
			skullPart.transform.localPosition = enemyTransform.localPosition;
			jawPart.transform.localPosition = enemyTransform.localPosition;
			skullPart.transform.localRotation = enemyTransform.localRotation;
			jawPart.transform.localRotation = enemyTransform.localRotation;
			// Moving the skull and jaw graphics under the new fragments makes them follow each
			// fragment's fall instead of this object.
			skull.transform.parent = skullPart.transform;
			jaw.transform.parent = jawPart.transform;
			Visible(false);
			Death(1.5f);
		}
	}
	
	private void SnowBall() {
		GameObject snowObj = Instantiate(snowBall) as GameObject;
		snowObj.transform.parent = enemyTransform;
		snowObj.transform.localPosition = brokenBallPosition;
	}
}
