/*
 * Plays an explosion sound and animation on start, then destroys itself explosionTime seconds
 * later (0.7 by default), checked on each physics step.
 */
using UnityEngine;

public class MineExplosion : Enemy
{
	public AudioClip	explosionSound;
	
	public float explosionTime = 0.7f;
	private float stopTime;

	void Start()
	{
		Explosion();
	}
	
	private void Explosion()
	{
		this.PlayAudioSource(explosionSound);
		Anim.Play();
		
		stopTime = Time.time + explosionTime;
	}
	
	void FixedUpdate()
	{
		if(stopTime != 0.0f && Time.time > stopTime)
		{
			Destroy(gameObject);
		}
	}
}
