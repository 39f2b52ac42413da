/*
 * Handles an artefact being collected. A hit marks the achievement that matches its number and
 * tells the scene's Table that one more artefact is in. It then moves itself onto the table and
 * snaps to a fixed local pose at reduced scale.
 */
using UnityEngine;

public class Artefact : Enemy {
	public Vector3 position;
	public int artefactNumber;
	public AudioClip[] partSounds;
	private float scale = 0.35f;
	
	public override void OnHit() {
		switch (artefactNumber) {
		case 1:
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.Artefact1, gameObject);
			break;
		case 2:
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.Artefact2, gameObject);
			break;
		case 3:
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.Artefact3, gameObject);
			break;
		case 4:
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.Artefact4, gameObject);
			break;
		}
		
		Table table = FindObjectOfType(typeof(Table)) as Table;
		table.ArtefactCollected();
		
		enemyTransform.parent = table.enemyTransform;
		collider.enabled = false;
		AddScore(deathScore);
		
		// artefactNumber indexes partSounds starting from one, so artefact 3 plays partSounds[2].
		this.PlayAudioSource(partSounds[artefactNumber - 1], null);
		
		enemyTransform.localPosition = position;
		enemyTransform.localRotation = new Quaternion(0, 0, 0, 1f);
		// Scale 0.35 on x and y shrinks the artefact to fit its slot on the table, while z stays
		// at 1.
		enemyTransform.localScale = new Vector3(scale, scale, 1f);
	}
}
