/*
 * A hunny that flies out and hops until it leaves the scene rect; a hit sets its achievement,
 * scores, stops colliding, hides it, creates a bee spawner and deletes it 1.5 s later.
 */
using UnityEngine;

public class HunnyEvil : EnemyWithAnimation
{
    public AudioClip jumpSound;
	public GameObject beeSpawner;
	
	void Start()
	{
		StartAnimationInLocalCoordinates("HunnyEvilFlyOut");
	}
	
    public void HunnyEvilFlyOutStoped()
    {
		// Steps 0.08 down z once the fly-out ends.
		enemyTransform.localPosition += new Vector3(0f, 0f, -0.08f);
		
		StartAnimationInLocalCoordinates("HunnyEvilMove");
    }

    public void MoveStoped()
    {
        if (controller.scenaRect.Contains(enemyTransform.position))
        {
			PlayAudioSource(jumpSound);	
			
            StartAnimationInLocalCoordinates("HunnyEvilMove", false, true, true);
        }
        else
        {
			DeleteObject(0f);
		}
    }

	public override void OnHit()
	{
		AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.Hunny, gameObject);
		
		AddScore(deathScore);
		PlayAudioSource(hitSound);
		
		collider.enabled = false;
		Visible(false);
		
		DeleteObject(1.5f);
		
		Instantiate(beeSpawner);
	}
}
