/*
 * Spawns parachuting snowmen, but only if IAP reports the extra level as purchased. Each fixed
 * step removes one destroyed entry from the list. When fewer than max are alive and the next spawn
 * time has passed, it spawns one of two prefabs at random and draws the next time from
 * spawnInterval.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class SnowmanParashutSpawner : Spawner {
	public GameObject snowmanParashut1;
	public GameObject snowmanParashut2;

	public Vector2 spawnInterval;
	
	public int max = 2;

	ArrayList snowMans = new ArrayList();

	float lastSpawn;
	float nextSpawn;

	void Start () {
		isSpawning = (IAP.IsProductPurchased(IAP.PURCHASE_EXTRA_LEVEL));
		lastSpawn = Time.time;
		nextSpawn = Random.Range(spawnInterval.x, spawnInterval.y) + lastSpawn;
	}
	
	void FixedUpdate () {
		if (!isSpawning)
			return;
		snowMans.Remove(snowMans.Cast<UnityEngine.Object>().FirstOrDefault(o => !o));
		// The timer runs even while the list is full. If the time has already passed when a slot
		// frees, a replacement spawns on that step.
		if (snowMans.Count < max && nextSpawn < Time.time) {
			lastSpawn = Time.time;
			nextSpawn = Random.Range(spawnInterval.x, spawnInterval.y) + lastSpawn;
			snowMans.Add(Spawn());
		}
	}
	
	GameObject Spawn() {
		// Random.value of 0.5 or more picks the first prefab, so each prefab is chosen about half
		// the time.
		GameObject snowman = Instantiate((Random.value >= 0.5f) ? snowmanParashut1 : snowmanParashut2) as GameObject;
		snowman.transform.parent = spawnerTransform.parent;
		// The local position sets height and depth under the parent. The world x is then set to
		// within ±0.5 of the camera's x, keeping that y and z.
		snowman.transform.localPosition = new Vector3(0, 2.6f, 0.1f);
		snowman.transform.position = new Vector3(Camera.mainCamera.transform.position.x + Random.Range(-0.5f, 0.5f),
		                                         snowman.transform.position.y,
		                                         snowman.transform.position.z);
		return snowman;
	}
}
