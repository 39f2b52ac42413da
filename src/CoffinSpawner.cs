/*
 * Spawns eyes, jaws and one hunny from a coffin. Each physics step it prunes destroyed spawns, and
 * when the live total is under maxNumber and nextSpawn has passed it plays the CoffinCover
 * animation. That animation's CoffinCoverOpened callback decides what comes out and instantiates
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class CoffinSpawner : Spawner
{
    public int maxNumber = 10;
    public GameObject jaw;
    public GameObject eye1;
    public GameObject eye2;
	public GameObject hunny;
	public Vector2 hunnyRespawnInterval;
    ArrayList eyes = new ArrayList();
    ArrayList jaws = new ArrayList();
	ArrayList hunnys = new ArrayList();

	bool hunnySpawned;
	float timeOfHunnyRespawn;
	
	public Vector3 localPositionRespawn;
    
    public Vector2 spawnInterval;
    float lastSpawn;
    float nextSpawn;

    void Start()
    {
		// The hunny becomes due at a random time in hunnyRespawnInterval after start, e.g. (20,
		// 40) at time 0 gives a moment between 20 and 40 s.
		timeOfHunnyRespawn = Time.time +  Random.Range(hunnyRespawnInterval.x, hunnyRespawnInterval.y);
    }

    void FixedUpdate()
    {
        if (!isSpawning)
            return;

        // Removes at most one destroyed entry per list each step; FirstOrDefault yields null when
        // none is destroyed.
        eyes.Remove(eyes.Cast<UnityEngine.Object>().FirstOrDefault(o => !o));
        jaws.Remove(jaws.Cast<UnityEngine.Object>().FirstOrDefault(o => !o));
		hunnys.Remove(hunnys.Cast<UnityEngine.Object>().FirstOrDefault(o => !o));

        // Example: 3 eyes, 2 jaws and no hunny with maxNumber 10 gives 5 < 10, so the cover opens
        // once nextSpawn passes.
        if (eyes.Count + jaws.Count + hunnys.Count < maxNumber && nextSpawn < Time.time)
        {
            lastSpawn = Time.time;
            nextSpawn = Random.Range(spawnInterval.x, spawnInterval.y) + lastSpawn;
            gameObject.animation.Play("CoffinCover");
        }
    }

    void CoffinCoverOpened()
    {
		// The hunny comes out once per spawner, at the first opening after its time; otherwise an
		// eye or a jaw at even odds, the eye prefab again at even odds.
		if (Time.time > timeOfHunnyRespawn && !hunnySpawned)
		{
			hunnySpawned = true;
			hunnys.Add(SpawnObject(hunny));
		}
		else if (Random.Range(0f, 1f) > 0.5)
		{
			eyes.Add(SpawnObject(Random.Range(0f, 1f) > 0.5f ? eye1 : eye2));
		}
		else
		{
			jaws.Add(SpawnObject(jaw));
		}
	}
	
	GameObject SpawnObject(GameObject obj)
	{
		GameObject spawned = Instantiate(obj) as GameObject;
                // Spawns sit under the spawner's parent, so localPositionRespawn is in that
                // parent's space.
                spawned.transform.parent = spawnerTransform.parent;
				spawned.transform.localPosition = new Vector3(localPositionRespawn.x, localPositionRespawn.y, localPositionRespawn.z);
		return spawned;
	}
}
