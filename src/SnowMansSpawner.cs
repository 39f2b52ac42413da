/*
 * Keeps a population of snowman enemies. Start places max of them evenly along x. Each
 * FixedUpdate, while spawning is enabled, drops one destroyed entry from the list. It also adds a
 * new snowman at the spawn position when the list is below max and a random interval has passed.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class SnowMansSpawner : Spawner {
    public GameObject snowman;

    public float xMinLimit = -1.0f;
    public float xMaxLimit = 1.0f;
    public float scale = 1.0f;
    public float speed = 1.0f;

    public int deathScore = 1;

    public Quaternion rotation;

    public Vector3 spawnPosition = Vector3.zero;

    public ArrayList snowMans = new ArrayList();

    public int max = 10;
    public Vector2 spawnInterval;

    private float lastSpawn;
    private float nextSpawn;

    void Start() {
        float path = xMaxLimit - xMinLimit;

        lastSpawn = Time.time;
        // The wait is drawn between spawnInterval.x and spawnInterval.y seconds.
        nextSpawn = Random.Range(spawnInterval.x, spawnInterval.y) + lastSpawn;
        
        for (int i = 0; i < max; i++) {
            GameObject snowmanObject = Spawn();
            // Spreads them evenly from xMinLimit: limits -1 and 1 with max 10 give x = -1, -0.8
            // and so on up to 0.8, never reaching xMaxLimit. This replaces the position Spawn set.
            snowmanObject.transform.position = new Vector3(xMinLimit + path * i / max, spawnPosition.y, spawnPosition.z);
            snowMans.Add(snowmanObject);
        }
    }

    void FixedUpdate() {
        if (!isSpawning)
            return;

        // A destroyed Unity object tests false, so each step removes at most one dead snowman from
        // the list.
        snowMans.Remove(snowMans.Cast<UnityEngine.Object>().FirstOrDefault(o => !o));

        if (snowMans.Count < max && nextSpawn < Time.time) {
            lastSpawn = Time.time;
            nextSpawn = Random.Range(spawnInterval.x, spawnInterval.y) + lastSpawn;

            snowMans.Add(Spawn(false));
        }
    }

    GameObject Spawn(bool xRand = false) {
        GameObject snowmanObject = Instantiate(snowman,
            new Vector3(
                spawnPosition.x, 
                spawnPosition.y, 
                spawnPosition.z + Random.Range(-0.001f, 0.001f)), rotation) as GameObject;

        // New snowmen become siblings of the spawner, not its children.
        snowmanObject.transform.parent = transform.parent;
        snowmanObject.transform.localScale = new Vector3(scale, scale, scale);

        Enemy snowmanScript = snowmanObject.GetComponent<Enemy>();
        // Copies this spawner's score value onto the Enemy component, so that component is
        // required on the prefab.
        snowmanScript.deathScore = this.deathScore;

        return snowmanObject;
    }
}
