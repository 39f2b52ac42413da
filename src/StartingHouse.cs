/*
 * A house that releases one bomb-carrying bird when hit, then waits until the next spawnInterval
 * tick before a hit can release another. Each release counts toward an achievement.
 */
using UnityEngine;

public class StartingHouse : Enemy {
	
	public float spawnInterval;
	public GameObject bird; 	
	public Vector2 localPositionRespawn;
	
	private float lastSpawn;
	private float nextSpawn;
	private bool canBeSpawn = true;

	public override void OnHit()
	{
		if(canBeSpawn) {
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.BirdWithBombFly, gameObject);

			GameObject newBird = Instantiate(this.bird) as GameObject;
			// Parenting to the house first places the bird relative to the house. Re-parenting to
			// Plan2 keeps that world position by Unity's default, and then only depth is set.
			newBird.transform.parent = enemyTransform;
			newBird.transform.localPosition = new Vector3(this.localPositionRespawn.x,this.localPositionRespawn.y,0f);
			GameObject plan2 = GameObject.Find("Plan2");
			newBird.transform.parent = plan2.transform;
			newBird.transform.localPosition = new Vector3(newBird.transform.localPosition.x, newBird.transform.localPosition.y, -1.4f);
			this.canBeSpawn = false;
		}
	}
	
	void FixedUpdate()
	{
		// Re-arms on a fixed clock whether or not the house was hit. nextSpawn starts at zero, so
		// the house is armed on the first tick.
		if (nextSpawn < Time.time) {			
			lastSpawn = Time.time;
			nextSpawn = spawnInterval + lastSpawn;				
			canBeSpawn = true;
		}
	}
}
