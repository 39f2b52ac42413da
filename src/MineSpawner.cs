/*
 * Holds a mine and chain hidden until every Skull in the scene has died, then shows them and flies
 * out to yTargetPosition. Shooting the spawner sends the chain down 1 unit and the mine up 2; if
 * the mine is shot instead, Mine calls MineExplosion and only the chain falls. Both paths disable
 * this collider so the spawner can no longer be hit.
 */
using UnityEngine;

public class MineSpawner : Enemy
{
	public GameObject	mine;
	public GameObject	chain;
	public float 		moveSpeed = 0.1f;
	public float 		mineFlySpeed = 0.3f;
	public float		chainFallSpeed = 0.9f;
	
	public float		yTargetPosition;

	private int			numberOfSkulls;
	
	// Use this for initialization
	void Start ()
	{
		Skull[] skulls = FindObjectsOfType( typeof( Skull )) as Skull[];
		D.Assert(skulls != null);
		
		numberOfSkulls = skulls.Length;

		// The skull count is taken here in Start, so skulls created later are not included.
		mine.active = false;
		chain.SetActiveRecursively(false);
	
	}
	
	/// <summary>
	/// Pre-decrement: with 3 skulls the third call takes the count to 0 and returns true, and later
	/// calls go negative and return false.
	/// </summary>
	public bool SkullDied()
	{
		// last skull?
		if( --numberOfSkulls == 0 )
		{
			mine.active = true;
			chain.SetActiveRecursively(true);

			Vector3 targetPos = new Vector3(enemyTransform.localPosition.x, yTargetPosition, enemyTransform.localPosition.z);
			AnimationFactory.FlyXYZRotateXYZWScaleXYZ(gameObject, targetPos, moveSpeed, enemyTransform.localRotation, enemyTransform.localScale, "FlyOut", null, true);
			return true;
		}
		return false;
	}
	
	public void MineExplosion()
	{
		Vector3 targetPos = new Vector3(chain.transform.localPosition.x, chain.transform.localPosition.y - 1.0f, chain.transform.localPosition.z);
		AnimationFactory.FlyXYZRotateXYZWScaleXYZ(chain, targetPos, chainFallSpeed, chain.transform.localRotation, chain.transform.localScale, "ChainFall", "ChainFallStop", true);

		collider.enabled = false;
	}
	
	public override void OnHit()
	{
		Vector3 targetPos = new Vector3(chain.transform.localPosition.x, chain.transform.localPosition.y - 1.0f, chain.transform.localPosition.z);
		AnimationFactory.FlyXYZRotateXYZWScaleXYZ(chain, targetPos, chainFallSpeed, chain.transform.localRotation, chain.transform.localScale, "ChainFall", "ChainFallStop", true);
		
		targetPos = new Vector3(mine.transform.localPosition.x, mine.transform.localPosition.y + 2.0f, mine.transform.localPosition.z);
		AnimationFactory.FlyXYZRotateXYZWScaleXYZ(mine, targetPos, mineFlySpeed, mine.transform.localRotation, mine.transform.localScale, "MineUp", "MineUpStop", true);
		
		collider.enabled = false;
	}
}
