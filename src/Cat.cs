/*
 * Runs a cat that hides below its start point and pops up and back down on a random timer. Start
 * moves it down by the sprite's height, turns off its collider and deactivates the object. It also
 * builds two 0.5 s clips that move between the hidden and shown heights. FixedUpdate counts down a
 * 2–5 s pause and then toggles between Hide and Show, playing the matching clip. The collider is
 * on only while the cat is up. After Death, a cat that was up slides back down once, one second
 * later.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class Cat : Enemy {

	public enum Status {
		Hide = 0,
		Show
	}

	public AudioClip showCatSound;

	Status				catStatus;
	public float 		speed;
	tk2dSprite			sprite;
	float				pause;
	AnimationClip		moveUp;
	AnimationClip		moveDown;

	// Use this for initialization
	void Start () {
		collider.enabled = false;
		gameObject.active = false;
		sprite = GetComponent<tk2dSprite>();
		
		// h is the sprite's height. The cat is shifted down by h so it starts hidden, and the
		// clips move it back up by the same amount.
		float h = sprite.GetBounds().size.y;
		enemyTransform.Translate(Vector3.down * sprite.GetBounds().size.y);
		
		catStatus = Status.Hide;
		pause = Random.Range(2f, 5f);

		// moveUp keeps x and z fixed and raises local y by h. For example, it goes from -0.8 to 0
		// when h is 0.8 and the hidden y is -0.8. moveDown below is the exact reverse.
		moveUp = new AnimationClip();
	    AnimationCurve curveX = AnimationCurve.Linear(0f, enemyTransform.localPosition.x, 0.5f, enemyTransform.localPosition.x);
	    AnimationCurve curveY = AnimationCurve.Linear(0f, enemyTransform.localPosition.y, 0.5f, enemyTransform.localPosition.y + h);
	    AnimationCurve curveZ = AnimationCurve.Linear(0f, enemyTransform.localPosition.z, 0.5f, enemyTransform.localPosition.z);
		moveUp.SetCurve("", typeof(Transform), "localPosition.x", curveX);
		moveUp.SetCurve("", typeof(Transform), "localPosition.y", curveY);
		moveUp.SetCurve("", typeof(Transform), "localPosition.z", curveZ);
		gameObject.animation.AddClip(moveUp, "moveUp");
		
		moveDown = new AnimationClip();
		curveX = AnimationCurve.Linear(0f, enemyTransform.localPosition.x, 0.5f, enemyTransform.localPosition.x);
	    curveY = AnimationCurve.Linear(0f, enemyTransform.localPosition.y + h, 0.5f, enemyTransform.localPosition.y);
	    curveZ = AnimationCurve.Linear(0f, enemyTransform.localPosition.z, 0.5f, enemyTransform.localPosition.z);
		moveDown.SetCurve("", typeof(Transform), "localPosition.x", curveX);
		moveDown.SetCurve("", typeof(Transform), "localPosition.y", curveY);
		moveDown.SetCurve("", typeof(Transform), "localPosition.z", curveZ);
		gameObject.animation.AddClip(moveDown, "moveDown");
	}
	
	void FixedUpdate () {
		if (!die) {
			// Each fixed step subtracts Time.deltaTime from pause. The state flips only once pause
			// reaches zero, and every flip draws a fresh 2–5 s pause.
			if (pause > 0)
				pause -= Time.deltaTime;
			else
			switch (catStatus) {
			case Status.Hide:
				pause = Random.Range(2f, 5f);
				catStatus = Status.Show;
				PlayAudioClip(showCatSound);
				gameObject.animation.Play("moveUp");
				collider.enabled = true;
				break;
			case Status.Show:
				pause = Random.Range(2f, 5f);
				catStatus = Status.Hide;
				gameObject.animation.Play("moveDown");
				collider.enabled = false;
				break;
			}
		}
		else {
			// After death, the one-second pause set in Death runs out, and then a cat that died
			// while up plays moveDown. Setting Hide stops this from repeating on later steps.
			if (pause > 0)
				pause -= Time.deltaTime;
			else
				if (catStatus == Status.Show) {
					gameObject.animation.Play("moveDown");
					catStatus = Status.Hide;
				}
		}
	}
	
	public override void Death() 
	{
		// die guards the whole block, so a second Death call neither scores again nor reschedules
		// destruction.
		if (!die) {
			die = true;
			sprite.spriteId = sprite.GetSpriteIdByName("cat_death");
			AddScore(deathScore);
			Destroy(gameObject, 15);
			// Restarts the timer so that FixedUpdate's death branch waits one second before
			// sliding the cat down.
			pause = 1;
			if (messageObject != null && messageDestroy.Length > 0) 
				messageObject.SendMessage(messageDestroy);
		}
	}
}
