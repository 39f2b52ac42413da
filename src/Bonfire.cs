/*
 * A fire enemy that dies down over three hits, shrinking its flame from big to medium to little
 * while lowering a particle system's emission rate; on the third hit it removes the flame, stops
 * colliding and tells the prisoner cage an event occurred.
 */
using UnityEngine;

public class Bonfire : Enemy
{
	int hitCount = 0;
	tk2dAnimatedSprite fire;
	
	ParticleSystem dropParticle;
	
	void Start () 
	{
		fire = GetComponentInChildren<tk2dAnimatedSprite>();
		fire.Play("big");
		
		// Takes the first ParticleSystem found in the whole scene, not one under this object.
		dropParticle = FindObjectOfType(typeof(ParticleSystem)) as ParticleSystem;
	}
	
	public override void OnHit()
	{
		hitCount++;
		
		switch (hitCount)
		{
			case 1:
				fire.Play("medium");
				dropParticle.emissionRate = 4f;
				break;
			
			case 2:
				fire.Play("little");
				dropParticle.emissionRate = 3f;
				break;
		
			case 3:
				dropParticle.emissionRate = 1f;
				Destroy(fire.gameObject);
				collider.enabled = false;
				PrisonerCage cage = FindObjectOfType(typeof(PrisonerCage)) as PrisonerCage;	
				cage.EventOccurred();
				
				break;
		}
	}
}
