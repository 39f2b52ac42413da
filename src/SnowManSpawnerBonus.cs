/*
 * Keeps up to maxSnowmans snowmen alive. One is spawned when the random interval has passed and
 * there is room. Each snowman gets a random depth, and its height and scale follow from that
 * depth. It then gets a movement depth, a speed, a scale change over its walk and a random death
 * score.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class SnowManSpawnerBonus : MonoBehaviour
{

	public GameObject snowman;
	public float xMinLimit = -1f, xMaxLimit = 1f;
	public float yMinLimit = -1f, yMaxLimit = 1f;
	public float zMinLimit;
	public float zMaxLimit = 1f;
	public Vector2 spawnInterval;
	public float scaleMin = 1f;
	public float scaleMax = 1f;
	public int deathScoreMin = 1;
	public int deathScoreMax = 10;
	public float speed = 1f;
	public float endDeltaZ;
	
	public int maxSnowmans = 10;
	public ArrayList snowMans = new ArrayList();

	private float lastSpawn;
	private float nextSpawn;
		
	// Use this for initialization
	void Start ()
	{
		this.lastSpawn = Time.time;
		this.nextSpawn = Random.Range (this.spawnInterval.x, this.spawnInterval.y) + this.lastSpawn;
	}
	
	void Update ()
	{
		// Drops at most one destroyed snowman per frame before the cap is checked.
		snowMans.Remove(snowMans.Cast<UnityEngine.Object>().FirstOrDefault(o => !o));
		if (snowMans.Count < maxSnowmans && this.nextSpawn < Time.time) {				
			this.lastSpawn = Time.time;
			this.nextSpawn = Random.Range (this.spawnInterval.x, this.spawnInterval.y) + this.lastSpawn;
			snowMans.Add(Spawn());
		}
	}
	
	GameObject Spawn ()
	{
		float z = zMaxLimit - zMinLimit;
		// Guards against dividing by zero when both z limits are equal.
		if (z < 0.0001f) {
			z = 1f;
		}

		float scale = scaleMax - scaleMin;

		float zPos = Random.Range (this.zMinLimit, this.zMaxLimit);
		// Example: z from 0 to 1, y from -1 to 1 and scale from 0.5 to 1. At zPos 0.25, y is -0.5
		// and scale is 0.5 + 0.5 × 0.75 = 0.875. Deeper snowmen sit higher and look smaller.
		float yd = Mathf.Abs ((zPos - this.zMinLimit) / z);
		float yPos = this.yMinLimit + Mathf.Abs(this.yMaxLimit - this.yMinLimit) * yd;	
		// A left spawn starts at xMinLimit and is turned 180°. A right spawn starts at xMaxLimit
		// with no turn.
		bool left = Random.Range (0f, 1f) > 0.5f ? true : false;
		float xPos = left ? this.xMinLimit : this.xMaxLimit;
				
		Vector3 position = new Vector3 (xPos, yPos, zPos);
		Quaternion rotation = Quaternion.Euler (0, left ? 180 : 0, 0);
		GameObject instance = Instantiate (this.snowman, position, rotation) as GameObject;
		instance.transform.parent = this.transform.parent;
		
		float snowmanScale = scaleMin + scale * Mathf.Abs ((zMaxLimit - zPos) / z);
		instance.transform.localScale = new Vector3 (snowmanScale, snowmanScale, snowmanScale);

		SnowMan snowManComponent = instance.GetComponent <SnowMan> ();		
		snowManComponent.DeltaZPosition = endDeltaZ;
		snowManComponent.Speed = speed;
		
		float lzpos = position.z + endDeltaZ;
		// The end depth is capped at zMaxLimit. In the example, endDeltaZ 0.5 gives an end depth
		// of 0.75 and an end scale of 0.625, so DeltaScale is 0.25.
		float lscale = scaleMin + scale * Mathf.Abs ((zMaxLimit - (lzpos > zMaxLimit ? zMaxLimit : lzpos)) / z);		
		snowManComponent.DeltaScale = snowmanScale - lscale;

		Enemy enemyComponent = instance.GetComponent <Enemy> ();		
		// Integer Range leaves out the maximum, so with the defaults the score is 1 to 9.
		enemyComponent.deathScore = Random.Range (deathScoreMin, deathScoreMax);
		
		return instance;
	}
}
