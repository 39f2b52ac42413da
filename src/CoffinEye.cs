/*
 * A coffin eye that flies out of the coffin to a random side, then hops until it leaves the scene
 * rect or is hit. Animation end callbacks drive the phases: EyeFlyOutStoped ends the fly-out and
 * starts hopping, and MoveStoped ends each hop.
 */
using UnityEngine;

public class CoffinEye : EnemyWithAnimation
{
    public AudioClip jumpSound1;
    public AudioClip jumpSound2;

    bool moveRight;

	void Start () 
	{
		moveRight = Random.Range(0f, 1f) > 0.5f;
		
		StartAnimationInLocalCoordinates(moveRight ? "EyeFlyOut": "EyeFlyOutLeft");	
	}

    public void EyeFlyOutStoped()
    {            
		// Steps the eye 0.08 down z once it has left the coffin.
		enemyTransform.localPosition += new Vector3(0f, 0f, -0.08f);
		flipX = !moveRight;
		
		StartAnimationInLocalCoordinates("EyeMove");
		PlayAudioSource(moveRight ? jumpSound1 : jumpSound2);
    }

    public void MoveStoped()
    {
        if (die) 
			return;
        
        // While still inside the scene rect it hops again; once outside it is deleted at once.
        if (controller.scenaRect.Contains(enemyTransform.position))
        {
            StartAnimationInLocalCoordinates("EyeMove", false, true, true);
			PlayAudioSource(moveRight ? jumpSound1 : jumpSound2);
        }
        else
        {
            DeleteObject(0f);
        }
    }
	
    public override void OnHit()
    {
		var eyeSpawner = FindObjectOfType(typeof(EyeSpawner)) as EyeSpawner;
		// EyeDied counts this death and returns true only on the death that reaches the spawner's
		// respawn level, so the achievement is set at that one count.
		if (eyeSpawner != null && eyeSpawner.EyeDied())
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.CoffinEyes, gameObject);
			
        PlayAudioSource(hitSound);
        AddScore(deathScore);
        Visible(false);
        DeleteObject(1f);
    }	
}
