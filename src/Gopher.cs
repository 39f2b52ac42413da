using UnityEngine;

/// <summary>
/// The gopher: a hit kills it (Stage DEATH, which wakes the wicked cannon), scores and passes
/// ShootInGopher, or DarkGopher in the evil level.
/// </summary>
public class Gopher : Enemy
{
	public enum StageType { ALIVE, DEATH }
	public StageType Stage { get; private set; }

	public override void OnHit()
	{
		Stage = StageType.DEATH;
		if (Application.loadedLevelName == "E02L00")
		{
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.DarkGopher, gameObject);
		}
		else
		{
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInGopher, gameObject);
		}
		base.OnHit();
	}
}
