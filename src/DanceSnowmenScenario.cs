/*
 * Runs a timed dance. StartDanceSnowmen stops every SnowMansSpawner and swaps each SnowMan for a
 * dancing copy. It also sets an end time theDurationDance seconds ahead. When that time passes,
 * FixedUpdate turns the spawners back on, returns each hidden snowman to walking and destroys the
 * copies.
 */
using UnityEngine;

public class DanceSnowmenScenario : MonoBehaviour {
	
	public GameObject danceSnowManLeft;
	public GameObject danceSnowManRight;
	public float theDurationDance = 7f;
	
	private float timeTheEndScenario = 0f;	
	/// <summary>
	/// Shared by every instance. It stops a second start from doubling the dancers, and a stop when
	/// no dance is running from doing anything.
	/// </summary>
	public static bool isDance = false;
		
	void FixedUpdate () {
		// Zero means no dance is timed. Resetting it first makes the stop steps run once.
		if(timeTheEndScenario != 0f && timeTheEndScenario < Time.time) {
			timeTheEndScenario = 0f;
			var snowmanSpawners = FindObjectsOfType (typeof(SnowMansSpawner)) as SnowMansSpawner[];
			foreach (SnowMansSpawner snowmanSpawner in snowmanSpawners) {
				snowmanSpawner.EnableSpawn(true);
			}
			StopDanceAnimationForAllSnowmen();
		}
	}
	
	// A level left or restarted mid-dance does not leave the flag set.
	void OnDestroy () {
		isDance = false;
	}
	
	public void StartDanceSnowmen()
	{		
		timeTheEndScenario = Time.time + theDurationDance;
		
		var snowmanSpawners = FindObjectsOfType(typeof(SnowMansSpawner)) as SnowMansSpawner[];
		foreach (SnowMansSpawner snowmanSpawner in snowmanSpawners) {
			snowmanSpawner.EnableSpawn(false);
		}

		StartDanceAnimationForAllSnowmen();
	}
	
	public void StartDanceAnimationForAllSnowmen()
	{
		if(isDance) {
			return;
		}
		isDance = true;
		
		var snowMans = FindObjectsOfType(typeof(SnowMan)) as SnowMan[];		
		foreach (SnowMan snowMan in snowMans) {
			GameObject instance;
			// This compares the rotation quaternion's y component. A snowman with no turn gets the
			// left dancer, and any turned one, such as a 180° turn, gets the right dancer.
			if(snowMan.enemyTransform.localRotation.y == 0) {
				instance = Instantiate (this.danceSnowManLeft) as GameObject;
			} else {
				instance = Instantiate (this.danceSnowManRight) as GameObject;
			}
			DanceSnowman ds = instance.GetComponent<DanceSnowman>();
			instance.transform.parent = snowMan.enemyTransform.parent;
			instance.transform.localPosition = snowMan.enemyTransform.localPosition;
			// Matches the snowman's width and height but keeps the dancer's own depth scale.
			instance.transform.localScale = new Vector3(snowMan.enemyTransform.localScale.x,snowMan.enemyTransform.localScale.y,instance.transform.localScale.z); 
			ds.snowMan = snowMan;
			// The snowman is hidden, not destroyed, so that a hit or the end of the dance can
			// bring it back.
			snowMan.gameObject.SetActiveRecursively(false);
		}		
	}

	public void StopDanceAnimationForAllSnowmen()
	{
		if(!isDance) {
			return;
		}
		isDance = false;
		
		var danceSnowMans = FindObjectsOfType(typeof(DanceSnowman)) as DanceSnowman[];		
		foreach (DanceSnowman danceSnowMan in danceSnowMans) {
			// A dancer whose snowman no longer exists is just removed.
			if(danceSnowMan.snowMan != null) {
				danceSnowMan.snowMan.gameObject.SetActiveRecursively(true);
				danceSnowMan.snowMan.Walk();
			}
			Destroy(danceSnowMan.gameObject);
		}
	}
	
}
