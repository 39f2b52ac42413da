/*
 * Runs a sleigh deer: it loops its cycle animation from a random start time of 0–2 s, and when
 * killed it plays death, falls and dies.
 */
using UnityEngine;

public class Deer : Enemy {
	// Use this for initialization
	void Start () {
		Anim.Play("cycle", Random.Range(0.0f, 2.0f));
		collider.enabled = false;
	}

	public void Die () {
		Anim.Play("death");
		Fall(1.5f, "fall", -2.5f);
		Death(1.0f);
	}
}
