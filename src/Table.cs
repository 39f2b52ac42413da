/*
 * Stays unhittable until ArtefactCollected has been called four times. The hit then marks the
 * castle achievement and starts the CastleBonusManager bonus before the base hit handling runs.
 */
using UnityEngine;

public class Table : Enemy {
	private int numberOfArtefacts = 4;
	
	public void Start() {
		collider.enabled = false;
	}
	
	public override void OnHit() {
		AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.CastleFree, gameObject);
		CastleBonusManager bonusManager = FindObjectOfType(typeof(CastleBonusManager)) as CastleBonusManager;
		bonusManager.StartBonus();
		base.OnHit();
	}
	
	public void ArtefactCollected() {
		numberOfArtefacts--;
		if (numberOfArtefacts == 0) {
			collider.enabled = true;
		}
	}
}
