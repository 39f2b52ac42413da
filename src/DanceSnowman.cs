/*
 * When hit, brings back the hidden SnowMan it replaced, gives it this score, plays its death and
 * removes itself.
 */
using UnityEngine;

public class DanceSnowman : Enemy {
	
	public SnowMan snowMan;
	
	public override void OnHit()
	{
		snowMan.gameObject.SetActiveRecursively(true);
		snowMan.deathScore = deathScore;
		snowMan.DeathAnimate();
		Destroy(gameObject);
	}
}
