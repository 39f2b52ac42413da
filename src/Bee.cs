/*
 * An enemy bee that takes a flight line from 0 to 3 from a shared counter when it starts, plays
 * that line's fly animation and replays its fly sound at random gaps. When hit, it reports its
 * line to the BeeController, drops its dead body and is destroyed two seconds later.
 */
using System;
using UnityEngine;

public class Bee : Enemy {
	
	public GameObject deadBee;
	public GameObject flyBee;
	public GameObject ice;
	public GameObject beBody;
	public AudioClip flySound;
	
	private int linesCount = -1;
	private float timePlaySound;
	/// <summary>
	/// Shared by all bees. The fourth bee started takes 3 and resets the counter, so the fifth gets
	/// 0 again.
	/// </summary>
	private static int nextCountLines = 0;

	// Use this for initialization
	void Start () {
		deadBee.active = false;
		this.linesCount = nextCountLines;
		nextCountLines++;
		if(nextCountLines >= 4) {
			nextCountLines=0;
		}
		beBody.GetComponent<tk2dAnimatedSprite>().Play("fly_" + linesCount);
		this.PlayAudioSource(flySound);
		// An integer Range leaves out its upper bound, so the gap is 2, 3 or 4 seconds.
		timePlaySound = Time.time + UnityEngine.Random.Range(2,5);
	}
	
	public void BeeFlyStopped()
	{
		Destroy(gameObject);
	}
	
	void FixedUpdate()
	{
		if(timePlaySound < Time.time) {
			this.PlayAudioSource(flySound);
			timePlaySound = Time.time + UnityEngine.Random.Range(2,5);
		}
	}
	
	public override void OnHit()
	{
		BeeController bc = FindObjectOfType(typeof(BeeController)) as BeeController;
		if(bc.BeeDied(this.linesCount)) {
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.Bee1234, gameObject);
		}

		AddScore(deathScore);
		collider.enabled = false;
		animation.Stop();
		deadBee.active = true;
		AnimationFactory.FlyXYZRotateXYZWScaleXYZ(deadBee, new Vector3(deadBee.transform.localPosition.x,deadBee.transform.localPosition.y - 2, deadBee.transform.localPosition.z), 2,deadBee.transform.localRotation, deadBee.transform.localScale, "DeadBeeFall",null,true);		
		flyBee.SetActiveRecursively(false);
		ice.animation.Play();
		PlayAudioSource(deathSound);
		Destroy(gameObject,2f);
	}
	
}
