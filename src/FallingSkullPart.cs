/*
 * Flings a skull fragment along a randomized parabola when it starts. SkullPartFallStop, whose
 * name is handed to the animation, destroys the fragment.
 */
using UnityEngine;

public class FallingSkullPart : Enemy {
	
	void Start() {
		AnimationFactory.FlyOutParabola(gameObject, Random.Range(-8f, -5f), Random.value > 0.5?Random.Range(0.1f, 0.5f):-Random.Range(0.1f, 0.5f), Random.value > 0.5?0.6f:-0.6f, Random.Range(-0.3f, 0.3f), "Fall", "SkullPartFallStop");
	}
	
	public void SkullPartFallStop() {
		Destroy(gameObject);
	}
}
