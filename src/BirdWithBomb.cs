/*
 * A bird enemy that flies an arc of random shape and speed toward rightBorder while carrying a
 * bomb. The first hit stuns it and drops the bomb. After shockTime it shows the no-bomb flight. A
 * later hit scores and makes it fall, and it is destroyed when the fall or flight ends.
 */
using UnityEngine;

public class BirdWithBomb : Enemy {

	public float rightBorder;
	public float shockTime;
	public AudioClip appearSound;
	
	private float returnFlyTime = 0f;
	private bool withoutBomb = false;
	
	// Use this for initialization
	void Start () {		
		PlayAudioSource(appearSound);
		Fly();
	}
	
	void Fly()
	{
		float a = Random.Range(0.55f,0.62f);
		float speed = Random.Range(2.2f,2.8f);
		AnimationFactory.FlyArc(this.gameObject,a,speed,rightBorder,0,"Fly","FlyStop",true);
	}
	
	public override void OnHit()
	{		
		// Zero marks a bird not yet hit. After the first hit, this holds the recovery time.
		if(returnFlyTime == 0f) {
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.BirdWithBombBomb, gameObject);

			PlayAudioSource(hitSound);
			returnFlyTime = Time.time + this.shockTime;
			Anim.Play("shocked");
			
			GameObject bomb = enemyTransform.FindChild("BombSpawner").gameObject;
			// The bomb is moved under a new empty object at the bird's spot, so its fall no longer
			// follows the bird.
			GameObject shadowObject = new GameObject();
			shadowObject.transform.parent = enemyTransform.parent;
			shadowObject.name = "shadowObject for BombSpawner";
			shadowObject.transform.localPosition = enemyTransform.localPosition;
			bomb.transform.parent = shadowObject.transform;
			
			if (bomb != null) {
				bomb.animation.Play("Fall");
			}			
		}
		else
		{
			PlayAudioSource(deathSound);
			AddScore(deathScore);
			Anim.Play("shocked");
			Fall(2.2f,"fall", -2.5f);
		}
	}
	
	public override void FallStop()
	{
		Destroy(gameObject);
	}	
	
	void FixedUpdate()
	{
		if(!withoutBomb && returnFlyTime != 0f && Time.time > returnFlyTime) {
		    withoutBomb = true;
			Anim.Play("fly_without_bomb");
		}
	}
	
	public void FlyStop()
	{
		Destroy(gameObject);
	}
}
