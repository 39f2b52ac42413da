/*
 * Runs a smoke puff that plays its sprite animation on start and destroys its object when the
 * animation completes.
 */
using UnityEngine;

public class SmokePuff : Enemy {
	public GameObject dinamitObj;
	public Vector3 dinamitPosition;

	// Use this for initialization
	void Start () {
		Anim.animationCompleteDelegate = AnimationComplete;
		Anim.Play();
	}
		
	public void AnimationComplete(tk2dAnimatedSprite sprite, int clipId) {
		Destroy(gameObject);
	}
}
