/*
 * Starts the object's default animation once, after a random delay of up to 1.5 seconds.
 */
using UnityEngine;

public class PrisonerInCastle : MonoBehaviour {
	
	bool animate = false;
	float startAnimationTime = 0;
	
	void Start () {
		startAnimationTime = Time.time + Random.Range(0f, 1.5f);
	}
	
	void FixedUpdate () {
		if ( !animate && Time.time > startAnimationTime) {
			animate = true;
			animation.Play();
		}
	}
}
