/*
 * Spawns specters under this spawner one at a time once StartSpawn has been called and the
 * inherited isSpawning flag is set, stopping after numberToSpawn. The gap between spawns is drawn
 * at random from spawnInterval.x to spawnInterval.y seconds.
 */
using UnityEngine;

public class IceWhole : Spawner
{
	public Vector2				spawnInterval;
	public int					numberToSpawn;                // spawn this number of specters
	public GameObject			specter;
	public Vector3				localPositionRespawn;
	
	private float				spawned;
	private float 				lastSpawn;                       // time of spawned
	private float 				nextSpawn;                       // time of next spawn
	
	private bool				spawnSpecters = false;                  

	void Start()
	{
		D.Assert(specter != null, "Specter not set for " + gameObject.name);
	}

	public void StartSpawn()
	{
		spawnSpecters = true;
	}

	void FixedUpdate()
	{
		if( !isSpawning || spawnSpecters == false ) { return; }

		// nextSpawn starts at 0, so the first specter appears on the first physics step after
		// spawning is enabled.
		if( spawned < numberToSpawn && nextSpawn < Time.time )
		{
			lastSpawn = Time.time;
			nextSpawn = Random.Range(spawnInterval.x, spawnInterval.y) + lastSpawn;
			
			//create specter
			SpawnSpecter();
			spawned += 1;
		}
	}
	
	private void SpawnSpecter()
	{
		GameObject spectre = Instantiate( specter ) as GameObject;
		spectre.transform.parent = spawnerTransform;
		spectre.transform.localPosition = new Vector3(localPositionRespawn.x, localPositionRespawn.y, localPositionRespawn.z);
	}
}
