/*
 * Sends up to maxCountSnowmanBonus snowmen out from its own position at random intervals. It
 * destroys itself after bonusTime seconds, which ends the spawning. Each snowman appears just left
 * or right of this point, and is scaled from this point's depth. It gets the set movement offsets,
 * a random speed and a fixed death score.
 */
using UnityEngine;

public class SnowmanRunFromCastle : MonoBehaviour {
	
	public GameObject snowman;

	public Vector2 spawnInterval;
	
	public float zMinLimit = 3f;
	public float zMaxLimit = 6f;
	public float scaleMin = 0.5f;
	public float scaleMax = 0.9f;
	public int deathScore = 50;

	public int maxCountSnowmanBonus = 20;
	public float bonusTime = 5;
	public float speedRangeMin = 1.3f;
	public float speedRangeMax = 1.3f;

	public float endDeltaY = -0.5f;
	public float endDeltaZ = -2.5f;
	public float dxLeftFromCenter = -1.4f;
	public float dxRightFromCenter = 0.4f;
	
	
	private float lastSpawn;
	private float nextSpawn;
	private int counter;

	void Start () {
		this.lastSpawn = Time.time;
		this.nextSpawn = Random.Range (this.spawnInterval.x, this.spawnInterval.y) + this.lastSpawn;				
		this.counter = maxCountSnowmanBonus;
		
		// Whatever count is left, no snowman spawns after bonusTime.
		Destroy (gameObject, bonusTime);
	}

	void Update () {
		if (this.counter > 0 &&this.nextSpawn < Time.time) {
			this.counter--;
			this.lastSpawn = Time.time;
			this.nextSpawn = Random.Range (this.spawnInterval.x, this.spawnInterval.y) + this.lastSpawn;				
			Spawn ();
		}
	}

	void Spawn(){		
		float z = zMaxLimit - zMinLimit;
		float scale = scaleMax - scaleMin;
		float zPos = this.transform.position.z;
		bool left = Random.Range (0f, 1f) > 0.5f ? true : false;
		
		// When the coin flip is true, the offset is dxRightFromCenter and the snowman is turned
		// 180°. When it is false, the offset is dxLeftFromCenter.
		Vector3 position = new Vector3 (this.transform.position.x + (left ? dxRightFromCenter : dxLeftFromCenter), this.transform.position.y, this.transform.position.z);
		Quaternion rotation = Quaternion.Euler (0, left ? 180 : 0, 0);
		GameObject instance = Instantiate (this.snowman, position, rotation) as GameObject;
		
		// Example with defaults: at z 4.5, scale is 0.5 + 0.4 × 1.5 / 3 = 0.7.
		float snowmanScale = scaleMin + scale * Mathf.Abs (((zMaxLimit) - zPos) / z);
		instance.transform.localScale = new Vector3 (snowmanScale, snowmanScale, snowmanScale);
		
		SnowMan snowManComponent = instance.GetComponent <SnowMan> ();
		snowManComponent.DeltaYPosition = endDeltaY;
		snowManComponent.DeltaZPosition = endDeltaZ;				
		snowManComponent.Speed = Random.Range (speedRangeMin, speedRangeMax);

				
		// Continuing the example: endDeltaZ -2.5 gives end depth 2 and end scale 0.5 + 0.4 × 4 / 3
		// ≈ 1.03, so DeltaScale ≈ 0.33 and the snowman grows as it comes forward.
		float lzpos = position.z + endDeltaZ;
		float lscale = scaleMin + scale * Mathf.Abs ((zMaxLimit - (lzpos > zMaxLimit ? zMaxLimit : lzpos)) / z);		
		snowManComponent.DeltaScale = lscale - snowmanScale;
		
		Enemy enemyComponent = instance.GetComponent <Enemy> ();		
		enemyComponent.deathScore = deathScore;
	}
}
