/*
 * Runs a house that counts its windows down. When the last window breaks, it activates its cat and
 * records a window achievement chosen by the house object's name. OnCatDeath tells the game
 * controller and records the cat achievement in the same way.
 */
using UnityEngine;

public class House : Enemy {

	public GameObject cat;
	public int windowsCount = 3;
	
	void Start() {
		controller = GameController.mainController;
	}
	
	public void MarkWindowBroken(GameObject obj) {
		// The decrement comes first. With the default of 3, the third call reaches 0 and fires.
		// Later calls go negative and never fire again.
		if ((--windowsCount) == 0) {
			cat.active = true;
			// A house named anything other than House1, House2 or House3 records no achievement.
			if(gameObject.name == "House1") {
				AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInWindow1, obj);
			}
			else
				if(gameObject.name == "House2") {
					AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInWindow2, obj);
				}
			else
				if(gameObject.name == "House3") {
					AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInWindow3, obj);
		}
		}
	}
	
	public void OnCatDeath() {
		controller.OnCatDeath();
		if(gameObject.name == "House1") {
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInCat1, cat);
		}
		else
			if(gameObject.name == "House2") {
				AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInCat2, cat);
			}
		else
			if(gameObject.name == "House3") {
				AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInCat3, cat);
			}
	}

}
