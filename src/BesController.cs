/*
 * Watches whether bees are shot in line order 0, 1, 2, 3. A fourth hit in a row makes every
 * SnowMansSpawner spawn faster and more for massRespawnTime seconds. After that, Update puts back
 * each spawner's saved settings.
 */
using UnityEngine;
using System.Collections;
public enum BeeControllerStates {
	SPAWN,
	SPAWN_END,
	WAIT
};

public class BeeController : MonoBehaviour {
	
	private int currentBee = 0;
	private BeeControllerStates state = BeeControllerStates.WAIT;
	private ArrayList snowManSpawnersSave = new ArrayList();
	public float massRespawnTime;
	private float stopTime;	
		
	/// <summary>
	/// Counts consecutive hits in line order; any out-of-order hit resets to zero, and from the one
	/// mass spawn on it never triggers again.
	/// </summary>
	public bool BeeDied(int linesCount) {
		if(this.state != BeeControllerStates.WAIT) {
			return false;
		}

		if(currentBee == linesCount) {
			currentBee++;
		} else {
			currentBee = 0;
		}

		if(currentBee == 4) {
			var snowMansSpawner = FindObjectsOfType(typeof(SnowMansSpawner)) as SnowMansSpawner[];
			foreach (SnowMansSpawner sm in snowMansSpawner) {
				// The original cap and interval are stored so that Update can restore them when
				// the mass spawn ends.
				SnowmanSpawnerSave sss = new SnowmanSpawnerSave();
				sss.spawner = sm;
				sss.max = sm.max;
				sss.spawnInterval = sm.spawnInterval;
				snowManSpawnersSave.Add(sss);
				sm.spawnInterval = new Vector2(0.8f,1f);
				sm.max = 30;
			}
			state = BeeControllerStates.SPAWN;
			stopTime = Time.time + massRespawnTime; 
			return true;
		}
		return false;
	}

	void Update () {
		switch(state) {
			case BeeControllerStates.SPAWN:
				// Restoring happens once. The state moves to SPAWN_END, which the switch does not
				// handle.
				if(Time.time >= stopTime) {
					state	= BeeControllerStates.SPAWN_END;
					foreach (SnowmanSpawnerSave sm in this.snowManSpawnersSave) {
						sm.spawner.max = sm.max;
						sm.spawner.spawnInterval = sm.spawnInterval;
					}
					this.snowManSpawnersSave.Clear();
				}
			break;
		}
	}
}
