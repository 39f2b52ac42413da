/*
 * Chain enemy; MineSpawner names ChainFallStop as the end callback of the chain's fall, and it
 * destroys the chain.
 */
using UnityEngine;

public class Chain : Enemy
{

	public void ChainFallStop()
	{
		Destroy(gameObject);
	}
}
