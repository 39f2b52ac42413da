/*
 * A mine that explodes when shot, scoring and telling MineSpawner to drop its chain, or when it
 * touches a Zeppelin. Either way an explosion object is left at its spot and the mine is
 * destroyed.
 */
using UnityEngine;

public class Mine : Enemy
{
	//mineExplosion
	public GameObject mineExplosion;

	public void MineUpStop()
	{
		Destroy(gameObject);
	}

	public override void OnTriggerEnter(Collider collider)
	{
		base.OnTriggerEnter(collider);

		if(collider.GetComponent<Zeppelin>() != null)
		{
			MakeExplosion();
			
			Destroy(gameObject);
		}
	}
	
	public override void OnHit()
	{
		MakeExplosion();
		AddScore(deathScore);
		
		//inform controller
		MineSpawner mineSpawner = FindObjectOfType(typeof( MineSpawner )) as MineSpawner;
		if(mineSpawner != null)
		{
			mineSpawner.MineExplosion();
		}
		
		Destroy(gameObject);
	}
	
	private void	MakeExplosion()
	{
		GameObject m = Instantiate( mineExplosion ) as GameObject;
		m.transform.parent = enemyTransform.parent;
		m.transform.localPosition = enemyTransform.localPosition;
	}
}
