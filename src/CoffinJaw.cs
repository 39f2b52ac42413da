/*
 * A coffin jaw that flies out, then hops until it leaves the scene rect; a hit plays JawDie, whose
 * end callback JawDieStoped deletes the jaw.
 */
using UnityEngine;

public class CoffinJaw : EnemyWithAnimation
{
	public AudioClip jumpSound;
	bool moveRight;
	
	void Start () 
	{
		// Picks a side at even odds; flipX is set from it once the fly-out ends.
		moveRight = Random.value > 0.5f ? true : false;
		StartAnimationInLocalCoordinates("JawFlyOut");
	}

    public void JawFlyOutStoped()
    {
        enemyTransform.localPosition += new Vector3(0f, 0f, -0.08f);
		flipX = !moveRight;
		
        StartAnimationInLocalCoordinates("JawMove");
		
		PlayAudioSource(jumpSound);
    }

    public void MoveStoped()
    {
        if (controller.scenaRect.Contains(enemyTransform.position))
        {
			StartAnimationInLocalCoordinates("JawMove", false, true, true);
			
			PlayAudioSource(jumpSound);
        }
        else
        {
            DeleteObject(0f);
        }
    }

    public void JawDieStoped()
    {
        DeleteObject(0f);
    }

    public override void OnHit()
    {
		// Clears noRotation before the death animation starts.
		noRotation = false;
        StartAnimationInLocalCoordinates("JawDie");
        PlayAudioSource(deathSound);
        AddScore(deathScore);
    }	
}
