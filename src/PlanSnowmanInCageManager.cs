/*
 * Keeps a queue of four stacked layers of cages. The front layer sits at z 0 with full scale and
 * no darkening, and each later one is further back, smaller and darker. Only the front layer gets
 * its chain colliders switched on. When it reports all its cages gone, it is destroyed and the
 * rest step forward. A new layer is then spawned at the back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlanSnowmanInCageManager : Enemy {
	
	public GameObject thePlanSnowmanInCagePrefab;
	public AudioClip swapCagesSound;
	static readonly int planCounts = 4;
	static readonly float deltaScale = 0.15f;
	static readonly float deltaAlpha = 0.25f;
	
	Queue<GameObject> plans = new Queue<GameObject>(planCounts);
	
	void Start () {
		D.Assert(thePlanSnowmanInCagePrefab!=null);
	}
	
	public void InitPlanSnowManInCage() {
		for (int i = 0; i < planCounts; ++i) {
			plans.Enqueue(SpawnPlan(i));
		}
		ActivateTopPlan();
	}
	
	public void DeactivatePlanSnowManInCage() {
		foreach (var plan in plans) {
			Destroy (plan);
		}
		plans.Clear();
	}
	
	void ActivateTopPlan() {
		PlayAudioSource(swapCagesSound);
		GameObject topPlan = plans.Peek();
		PlanSnowmanInCage planSnowmanInCage = topPlan.GetComponent<PlanSnowmanInCage>();
		planSnowmanInCage.ActivateChainColliders();
	}
	
	GameObject SpawnPlan(int index) {
		GameObject plan = (GameObject)Instantiate(thePlanSnowmanInCagePrefab);
		plan.transform.parent = transform;
		plan.transform.localPosition = new Vector3(0, 0, index);
		// Index 3 gives scale 1 - 3·0.15 = 0.55, z 3 and alpha 0.75.
		plan.transform.localScale = new Vector3(1.0f-index*deltaScale, 1.0f-index*deltaScale, 1.0f-index*deltaScale);
		PlanSnowmanInCage planSnowmanInCage = plan.GetComponent<PlanSnowmanInCage>();
		planSnowmanInCage.Initialize(index*deltaAlpha, deltaAlpha, deltaScale, 1);
		return plan;
	}
	
	public void OnPlanDestroyed() {
		GameObject deploymentPlan = plans.Dequeue();
		Destroy (deploymentPlan);
		foreach (var plan in plans) {
			PlanSnowmanInCage planSnowmanInCage = plan.GetComponent<PlanSnowmanInCage>();
			planSnowmanInCage.FadeIn();
		}
		// The three remaining layers each move forward one slot, so the new one takes the last
		// slot, index 3.
		plans.Enqueue(SpawnPlan(planCounts-1));
		ActivateTopPlan();
	}
}
