/*
 * A skeleton that rises for upTime seconds, then idles, switching at random between two idle
 * children every 3 to 7 seconds, and sinks on a hit. Each pose is a separate child object, shown
 * by activating it and deactivating the others. A hit reports to SkeletonController, which signals
 * when the last expected skeleton has died, then scores and destroys the skeleton after deathTime.
 */
using UnityEngine;

public class Skeleton : Enemy
{
    public GameObject			up;					// SkeletonUp
	public GameObject			down;				// SkeletonDown
	public GameObject			idle1;				// SkeletonIdle1
	public GameObject			idle2;				// SkeletonIdle2

	public AudioClip			appearSound;
	
	private SkeletonState		state;
	private float				needTime;
	private float				deathTime		= 0.3f;
	private float				upTime			= 2.0f;
	private	Vector2				idleInterval	= new Vector2(3.0f, 7.0f);

	public void Start()
	{	
		down.SetActiveRecursively(false);
		idle1.SetActiveRecursively(false);
		idle2.SetActiveRecursively(false);
		
		up.SetActiveRecursively(true);
		
		// Started at time 10, for example, the rise ends on the first physics step after 12, when
		// idle1 shows and the next switch is set 3 to 7 seconds later.
		needTime = Time.time + upTime;
		
		this.PlayAudioSource(appearSound);
	}
	
	public override void OnHit()
	{
		SkeletonController skeletonController = FindObjectOfType( typeof( SkeletonController )) as SkeletonController;
		
		if(skeletonController.SkeletonDied() == true)
		{
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.EclipseKillAllSkeletons,gameObject);
		}
		
		state = SkeletonState.DEATH;
		// A skeleton shot while rising does not go on to idle.
		needTime = 0.0f;
		
		AddScore(deathScore);
		
		up.SetActiveRecursively(false);
		idle1.SetActiveRecursively(false);
		idle2.SetActiveRecursively(false);
		
		down.SetActiveRecursively(true);
		
		Destroy(transform.gameObject, deathTime);
	}
	
	void FixedUpdate()
	{
		switch( state )
		{
			case SkeletonState.DEATH:
				// Entered both while rising and after death; OnHit clears needTime, so only the rise
				// ends here.
				if( needTime != 0.0f && needTime < Time.time )
				{
					state = SkeletonState.ALIVE;
					up.SetActiveRecursively(false);
					idle1.SetActiveRecursively(true);
					
					state = SkeletonState.IDLE_1;
			
					needTime = Time.time + Random.Range(idleInterval.x, idleInterval.y);
				}
				break;
			
			case SkeletonState.IDLE_1:
			case SkeletonState.IDLE_2:
				if( needTime != 0 && needTime < Time.time )
				{
					// Either branch may pick the idle that is already showing; rewinding restarts
					// its animation from the beginning.
					if( Random.value > 0.5f )
					{
						idle1.SetActiveRecursively(false);
						idle2.SetActiveRecursively(true);
						idle2.animation.Rewind();
						idle2.animation.Play();
					}
					else
					{
						idle2.SetActiveRecursively(false);
						idle1.SetActiveRecursively(true);
						idle1.animation.Rewind();
						idle1.animation.Play();
					}

					needTime = Time.time + Random.Range(idleInterval.x, idleInterval.y);
				}
				break;
		}
	}

} // End of class: Skeleton
