using UnityEngine;

public class MammothSnow : Enemy {
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// The achievement is set on every call, even after the piece has died.
	/// </summary>
	public override void Death()
	{
		if (!die) {
			die = true;
			if (deathScore > 0) {
				AddScore(deathScore);
			}
			animation.Play();
			Destroy(gameObject, 2);
			// The group is told through messageObject, so it can count the snow down.
			if (messageObject != null && messageDestroy.Length > 0) 
				messageObject.SendMessage(messageDestroy);
		}
		AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInSnowMamont, this.gameObject);
	}
}
