/*
 * Drives the mammoth sequence. Snow pieces are destroyed first, then ice, and then the mammoth
 * runs. Start turns off the colliders of the enemies under snowParent, and ActivateMammoth turns
 * the snow colliders back on and shows the ice and the mammoth. Each OnSnowDestroy counts down
 * from 5, and at zero IceActive lets PetardBoom kill ice. Each OnIceDestroy counts down from 3,
 * and the third one calls mammoth.Run.
 */
using UnityEngine;

public class MammothGroup : Enemy {

	public Mammoth		mammoth;
	public GameObject	iceParent;
	public GameObject	snowParent;
	int					iceCount;
	int 				snowCount;

	public bool IceActive { get; set; }

	// Use this for initialization
	void Start () {
		// These counts are fixed and do not depend on how many children exist.
		iceCount = 3;
		snowCount = 5;
		Enemy[] es = snowParent.GetComponentsInChildren<Enemy>();
		foreach (Enemy enemy in es) {
			enemy.collider.enabled = false;
		}
	}

	public void OnIceDestroy() {
		if (--iceCount <= 0) {
			mammoth.Run();
		}
	}

	public void ActivateMammoth() {
		MammothSnow[] snows = snowParent.GetComponentsInChildren<MammothSnow>();
		foreach (MammothSnow snow in snows) {
			snow.collider.enabled = enabled;
		}
		iceParent.gameObject.SetActiveRecursively(true);
		mammoth.gameObject.active = true;
	}

	public void OnSnowDestroy() {
		if (--snowCount <= 0) {
			IceActive = true;
		}
	}
	
	public void PetardBoom() {
		if (IceActive) {
			// Each call kills only the first Enemy found under iceParent.
			Enemy ice = iceParent.GetComponentInChildren<Enemy>();
			if(ice != null) {
				ice.Death();
			}
		}
	}
}
