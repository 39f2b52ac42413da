/*
 * A grave that is emptied by one hit: it scores, drops its chain and registers itself with
 * GraveController, which later hands empty graves to specters. When a specter reaches the grave,
 * CallSkeleton raises a single skeleton from the prefab.
 */
using UnityEngine;

public class Grave : Enemy
{
	public GameObject			grave;			// our grave
	public GameObject			chain;			// our chain
	public GameObject			skeleton;		// skeleton prefab

	public float				skeletonScale;
	public Vector2				skeletonPosition;
	
	private GameObject			skeletonInstance;
	
	private bool				hitted		= false;

	void Start()
	{
		D.Assert(grave != null, "Grave not set for " + gameObject.name);
		D.Assert(chain != null, "Chain not set for " + gameObject.name);
	}
	
	public override void OnPlayHitSound() {}

	public override void OnHit()
	{
		// Only the first hit counts, so the score and the grave count in GraveController are not
		// added twice.
		if( hitted == true ) { return; }
	
		hitted = true;

		this.PlayAudioSource(hitSound);
		
		AddScore(deathScore);
		
		
		GraveController graveController = FindObjectOfType(typeof( GraveController )) as GraveController;
		
		if( graveController.AddEmptyGrave( gameObject ) ==true  )
		{
			AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.EclipseChanisOnGraves,gameObject);
		}
		
		chain.animation.Play();
		
		// The 0.3 s delay lets the chain animation started above play before the chain object is
		// removed.
		Destroy(chain, 0.3f);
	}

	public void CallSkeleton()
	{
		if( skeletonInstance == null )
		{
			skeletonInstance = Instantiate( skeleton ) as GameObject;
		
			skeletonInstance.transform.parent = enemyTransform;
			skeletonInstance.transform.localScale = new Vector3(skeletonScale,skeletonScale,skeletonScale);
			skeletonInstance.transform.localPosition = new Vector3 (skeletonPosition.x, skeletonPosition.y, -1.1f);
		}
	}
}
