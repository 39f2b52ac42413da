using UnityEngine;

/// <summary>
/// Counts skeleton deaths against the number of specters the IceWhole spawner creates.
/// </summary>
public class SkeletonController : MonoBehaviour
{
	private int						numberOfSkeleton;
	private int						sceletonDied;

	// Use this for initialization
	void Start ()
	{
		numberOfSkeleton 	= 0;
		sceletonDied 		= 0;
	}
	
	public bool SkeletonDied()
	{
		// find out and collect all skeleton spawn event
		if(numberOfSkeleton == 0)
		{
			// Without an IceWhole the total stays zero, so the death count never matches it and no
			// achievement is reported.
			IceWhole iceWhole = FindObjectOfType( typeof( IceWhole )) as IceWhole;
			if( iceWhole != null )
			{
				numberOfSkeleton = iceWhole.numberToSpawn;
			}
			
		}
		
		sceletonDied += 1;
		if(sceletonDied == numberOfSkeleton)
		{
			return true;
		} else {
			return false;
		}
	}
}
