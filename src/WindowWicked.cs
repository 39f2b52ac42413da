/*
 * A window that, when shot, reports to WindowWickedController for its house's achievement, hides
 * itself, releases theBatCount bats that are already flying, and then dies.
 */
using UnityEngine;

public class WindowWicked : Enemy
{
	public GameObject		theBat;
	public float			theBatScale;
	
	public int				houseNumber;
	
	public int				theBatCount	= 2;

	public override void OnHit()
	{
		WindowWickedController windowWickedController = FindObjectOfType(typeof( WindowWickedController )) as WindowWickedController;
		if( windowWickedController.WindowBreaked( houseNumber ) == true )
		{
			switch( houseNumber )
			{
			case 1:
				AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.WindowsInHouse1,gameObject);
				break;
			case 2:
				AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.WindowsInHouse2,gameObject);
				break;
			case 3:
				AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.WindowsInHouse3,gameObject);
				break;
			}
		}
			

		Visible(false);
		
		// Even-numbered bats fly left (1) and odd ones right (0); calling PlayFlyAnimation
		// directly skips the wake, so each bat dies on its first hit and never gets Bat's own
		// collider resize.
		for( int i = 0; i < theBatCount; ++i )
		{
			GameObject batObject = Instantiate( theBat, enemyTransform.position, Quaternion.identity ) as GameObject;
			
			CapsuleCollider collider = batObject.collider as CapsuleCollider;
			collider.height = 0.65f;
			collider.radius = 0.3f;

			batObject.transform.localScale = new Vector3(theBatScale, theBatScale, theBatScale);
			// Setting a parent keeps the world transform, so the scale set above is the bat's
			// world scale.
			batObject.transform.parent = enemyTransform.parent;
			
			Bat bat = batObject.GetComponent<Bat>();
			bat.PlayFlyAnimation((i%2) == 0 ? 1 : 0 );
		}

		Death(1.0f);
	}
}
