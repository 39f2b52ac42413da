/*
 * Keeps up to maxNumberInTime bees flying under the Plan1 object while spawning is on, and stops
 * once maxNumber bees have been spawned in all. Each bee enters at one border, picked at random,
 * and crosses to the other at a random height.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Linq;



public class BeeSpawner : Spawner {
	 	
	private GameObject plan1;
	public int maxNumberInTime = 0;
	public int maxNumber = 0;
	public GameObject beeRight;
	public GameObject beeLeft;
	public Vector2 borders;
	public Vector2 heightFlyInterval;	
	
	private ArrayList bees = new ArrayList();
	
	private int respawned = 0;
	
	// Use this for initialization
	void Start () {
		plan1 = GameObject.Find("Plan1");
		D.Assert(plan1 != null);
	}
	
	void FixedUpdate () {
		if(isSpawning == false) {
			return;
		}
		if(respawned >= this.maxNumber) {
			return;
		}
		
		// At most one destroyed bee leaves the list per tick, because Unity treats a destroyed
		// object as false. When no bee is destroyed, null is passed and nothing is removed.
		bees.Remove(bees.Cast<UnityEngine.Object>().FirstOrDefault(o => !o));
		// Starts from the live count, so only the missing slots are filled. For example, with a
		// cap of 3 and 1 bee alive, two are spawned.
		for(int i = bees.Count; i < this.maxNumberInTime; i++) {
			bool isRightFly = UnityEngine.Random.Range(0f,1f) > 0.5f ? true : false;			
			GameObject bee = Instantiate(isRightFly?this.beeRight:this.beeLeft) as GameObject;
			bee.transform.parent = this.plan1.transform;
			bees.Add(bee);
			bee.transform.localPosition = new Vector3(isRightFly ? this.borders.x: this.borders.y,UnityEngine.Random.Range(this.heightFlyInterval.x, this.heightFlyInterval.y),0.1f);
			// The flight takes 0.5 to 1 second and names BeeFlyStopped as its end callback.
			AnimationFactory.FlyXYZRotateXYZWScaleXYZ(bee, new Vector3(isRightFly ? this.borders.y: this.borders.x,UnityEngine.Random.Range(this.heightFlyInterval.x, this.heightFlyInterval.y),bee.transform.localPosition.z),UnityEngine.Random.Range (0.5f,1f),bee.transform.localRotation,bee.transform.localScale,"BeeFly","BeeFlyStopped",true);
			respawned++;
			if(respawned >= this.maxNumber) {
				return;
			}
		}
	}
}
