/*
 * Keeps up to max skiing snowmen alive. Start spawns max of them at once. Each fixed step drops
 * one destroyed entry from the list. When fewer than max remain, one refill is scheduled after a
 * random delay from spawnInterval, and it is spawned once that time passes and isSpawning is set.
 * New snowmen are parented to the spawner's parent.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class SnawManSkiingSpawner : Spawner{
	
	public GameObject snowmanSkiing;

	private float nextSpawn;
	private bool spawnScheduled = false;
	
	public Vector2 spawnInterval;
	
	public int max = 1;

	public ArrayList aSnowManSkiing = new ArrayList();

	
	// Use this for initialization
	void Start () {
		nextSpawn = Random.Range(spawnInterval.x, spawnInterval.y) + Time.time;
		for (int i=0; i < max; i++)
			aSnowManSkiing.Add(Spawn());
	}
	
	void FixedUpdate () {
		// A destroyed Unity object tests false, so this finds one dead entry and removes it, at
		// most one per step. If none is dead, Remove(null) changes nothing.
		aSnowManSkiing.Remove(aSnowManSkiing.Cast<UnityEngine.Object>().FirstOrDefault(o => !o));
		
		// spawnScheduled marks a refill that is already scheduled, so the delay is not rerolled every
		// step.
		if (aSnowManSkiing.Count < max && spawnScheduled == false)
		{
			spawnScheduled = true;
			// With spawnInterval (3, 6), for example, the refill comes 3–6 s after the shortfall
			// is noticed.
			nextSpawn = Time.time + Random.Range(spawnInterval.x, spawnInterval.y);
		}
		
		if (spawnScheduled == true)
		{
			// While isSpawning is false, the refill stays scheduled and happens on the first step
			// after spawning is allowed again.
			if (nextSpawn <= Time.time && isSpawning)
			{
				spawnScheduled = false;
				aSnowManSkiing.Add(Spawn());
			}
		}
		
	}
	
	GameObject Spawn() {
		GameObject snowman =  Instantiate(snowmanSkiing) as GameObject;
		snowman.transform.parent = spawnerTransform.parent; 
		return snowman;
	}
	
}
