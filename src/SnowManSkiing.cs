/*
 * Runs a skiing snowman whose legacy animation states all play at animationSpeed. ShoutSound plays
 * its shout. Death, guarded by die, plays the death sprite clip, scores and destroys the snowman
 * after 0.5 s.
 */
using UnityEngine;

public class SnowManSkiing : Enemy {

	public AudioClip shoutSound;
	public float animationSpeed = 1.5f;
	
	// Use this for initialization
	void Start () {
		foreach (AnimationState state in animation) {
			state.speed = animationSpeed;			
		}
	}

	public void ShoutSound() {
		PlayAudioSource(shoutSound, null);
	}
	
	public override void Death() {
		if(!die) {
			die = true;
			Anim.Play("death");
			Destroy(gameObject, 0.5f);
			AddScore(deathScore);
		}
	}
	

}
