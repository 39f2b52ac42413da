/*
 * Plays the burst animation when Invoke is called and destroys the object explosionTime seconds
 * later. Until Invoke runs, stopTime stays 0 and the object is never destroyed.
 */
using UnityEngine;

///Брошенный снежок с катапульты, который взорвался
public class SnowBallBroken : MonoBehaviour {
	public float explosionTime = 1.2f;

	private float stopTime;
	private tk2dAnimatedSprite anim;

	public void Invoke() {
		anim = GetComponent<tk2dAnimatedSprite>();
		anim.Play();
		stopTime = Time.time + explosionTime;
	}
	
	void FixedUpdate () {
		if (stopTime != 0f && Time.time > stopTime) {
			Destroy(gameObject);
		}
	}
}
