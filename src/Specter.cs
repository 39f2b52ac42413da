/*
 * A specter that fades in and grows in its SPAWN state while flying an arc, either into an empty
 * grave or past the low-x edge of controller.scenaRect. With a grave from GraveController it
 * reparents under it, then in FlyStop, named as the arc's stop callback, shrinks into the grave
 * and tells the controller, which raises a skeleton there; without one it is destroyed in FlyStop.
 */
using UnityEngine;

public class Specter : Enemy
{
	public float						targetAlpha;
	public Vector2						scaleInterval;
	public float						timeOfSpawn;
	
	private tk2dSprite					tk2dSprite;
	
	private SpecterStates				state;
	private float						initScale		= 0.01f;
	private float						targetScale;
	
	private float						alphaChangeInterval;
	private float						scaleChangeInterval;
	
	private GameObject					targetGrave;

	void Start()
	{
		targetScale = Random.Range(scaleInterval.x, scaleInterval.y);
		
		tk2dSprite = gameObject.GetComponent<tk2dSprite>();
		
		Color c = new Color(tk2dSprite.color.r,tk2dSprite.color.g,tk2dSprite.color.b, 0.0f);
		tk2dSprite.color = c;
		
		//range of fly
		float targetX = controller.scenaRect.xMin - 1.0f;
		
		// Where is my home?
		GraveController graveController = FindObjectOfType(typeof( GraveController )) as GraveController;
		// A grave is returned only once all graves are empty, and it is removed from the pool, so
		// each grave takes at most one specter.
		targetGrave = graveController.GetEmptyGrave();
		
		if( targetGrave != null )
		{
			enemyTransform.parent = targetGrave.transform;
			enemyTransform.localPosition = new Vector3(enemyTransform.localPosition.x, enemyTransform.localPosition.y, -0.01f);
			
			targetX = 0.5f;
		}
		
		enemyTransform.localScale = new Vector3(initScale, initScale, initScale);
		
		AnimationFactory.FlyArc(gameObject, 0.35f, 1.0f, targetX, 0.0f, "Fly","FlyStop",true);
	}

	public void FlyStop()
	{
		if( targetGrave != null)
		{
			AnimationFactory.FlyXYZRotateXYZWScaleXYZ(gameObject, new Vector3(0.0f, 0.0f, 0.0f), 2.0f, enemyTransform.localRotation, new Vector3(0.0f,0.0f,0.0f), "FlyToGrave", "FlylToGraveStop", true);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void FlylToGraveStop()
	{
		GraveController	graveController = FindObjectOfType( typeof( GraveController )) as GraveController;
		
		graveController.GraveWasOwned(targetGrave);
		
		Destroy(gameObject);
	}

	void FixedUpdate()
	{

		switch( state )
		{

			case SpecterStates.SPAWN:
					// Rates are worked out once, on the first SPAWN step. For example targetAlpha
					// 0.8 over timeOfSpawn 2 gives 0.4 alpha per second, and targetScale 1.01 from
					// 0.01 gives 0.5 scale per second.
					if( alphaChangeInterval == 0.0f )
					{
						alphaChangeInterval = targetAlpha / timeOfSpawn;
						scaleChangeInterval = (targetScale - initScale) / timeOfSpawn;
					}

					float currentAlpha = tk2dSprite.color.a + alphaChangeInterval * Time.deltaTime;
					float currentScale = enemyTransform.localScale.x + scaleChangeInterval * Time.deltaTime;
				
					if( currentAlpha < targetAlpha )
					{
				
						Color c = new Color(tk2dSprite.color.r,tk2dSprite.color.g,tk2dSprite.color.b, currentAlpha);
						tk2dSprite.color = c;
					
						enemyTransform.localScale = new Vector3(currentScale, currentScale, currentScale);
					}
					else
					{
						// Once alpha would reach its target, alpha and scale are snapped to their
						// exact targets and the state moves to FLY, ending the fade.
						Color c = new Color(tk2dSprite.color.r,tk2dSprite.color.g,tk2dSprite.color.b, targetAlpha);
						tk2dSprite.color = c;
						
						enemyTransform.localScale = new Vector3(targetScale, targetScale, targetScale);
						
						state = SpecterStates.FLY;
					}
				break;
		}
	}
} // End of class: Spector
