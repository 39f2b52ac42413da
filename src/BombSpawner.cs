/*
 * A bomb that bobs on a looping clip built at start, with a second straight-down clip stored under
 * the name Fall for another script to play. BirdWithBomb plays it on the first hit. When that clip
 * ends, its event calls BombFallStop. BombFallStop spawns the explosion, hides the bomb mesh,
 * kills snowmen within explosionRadius and shakes the camera. FixedUpdate then hides the explosion
 * after 0.6 seconds and destroys it, along with the bomb's parent.
 */
using UnityEngine;

public class BombSpawner : Enemy {
	
	public GameObject explosion;
		
	public float amplituda = 0.1f;
	public float frequency = 5f;
	public float fallSpeed = 1.5f;
	public float fallLength = 0.2f;
	public float ground = -2.5f;
	public float explosionRadius = 1f;
	
	private string fallClipName = "Fall";
	private float stopTime;
	private GameObject explosionInstance;
	
	// Use this for initialization
	void Start () {
		Oscilation();
		AddFallAnimation();
	}
	
	void Oscilation()
	{
		string clipName = "Oscilation";
		int keyNumber = 6;		
		Keyframe[] xKeyframes = new Keyframe[keyNumber];
		Keyframe[] yKeyframes = new Keyframe[keyNumber];
		Keyframe[] zKeyframes = new Keyframe[keyNumber];
		// With the defaults, keys are 0.1 × 5 = 0.5 seconds apart, and each step is 0.1 / 6 ≈
		// 0.0167.
		float tp = this.amplituda * this.frequency;
		float dyp = this.amplituda / keyNumber;
		
		
		int i = 0;		
		float yp = 0;
		
		float time = 0;
		while(i < keyNumber) {
			// The first half of the keys steps down by 2×dyp and the second half steps back up.
			// With 6 keys, the y offsets are about -0.033, -0.067, -0.1, -0.067, -0.033 and 0 over
			// 2.5 seconds. The loop therefore starts slightly below rest and ends at rest.
			yp +=  i < keyNumber / 2 ? -dyp*2 : dyp*2 ;  
			xKeyframes[i] = new Keyframe(time, enemyTransform.localPosition.x);
			yKeyframes[i] = new Keyframe(time,enemyTransform.localPosition.y + yp);
			zKeyframes[i] = new Keyframe(time,enemyTransform.localPosition.z);
			i++;
			time+=tp;
		}
				
		AnimationClip clip = new AnimationClip();
		clip.SetCurve(string.Empty,typeof(Transform),"localPosition.x", new AnimationCurve(xKeyframes));
		clip.SetCurve(string.Empty,typeof(Transform),"localPosition.y", new AnimationCurve(yKeyframes));
		clip.SetCurve(string.Empty,typeof(Transform),"localPosition.z", new AnimationCurve(zKeyframes));
		clip.wrapMode = WrapMode.Loop;
		
		gameObject.animation.AddClip(clip, clipName);
		gameObject.animation.Play(clipName);		
	}
	
	void AddFallAnimation() 
	{
		// The drop goes to ground and lasts distance / fallSpeed. For example, from y 0.5 to
		// ground -2.5 the bomb falls 3 units in 2 seconds, drifting fallLength to the right.
		float endY = Mathf.Abs(ground - enemyTransform.localPosition.y);
		float lengthTime = endY / this.fallSpeed;
		
		AnimationClip clip = new AnimationClip();
		clip.SetCurve(string.Empty,typeof(Transform),"localPosition.x", AnimationCurve.Linear(0f, enemyTransform.localPosition.x, lengthTime, enemyTransform.localPosition.x + fallLength));
		clip.SetCurve(string.Empty,typeof(Transform),"localPosition.y", AnimationCurve.Linear(0f, enemyTransform.localPosition.y, lengthTime, enemyTransform.localPosition.y - endY));
		clip.SetCurve(string.Empty,typeof(Transform),"localPosition.z", AnimationCurve.Linear(0f, enemyTransform.localPosition.z, lengthTime, enemyTransform.localPosition.z));
		
		// The event at the clip's last moment is what calls BombFallStop. Without it, no explosion
		// happens.
		AnimationEvent evt = new AnimationEvent();		
		evt.functionName = "BombFallStop";
		evt.time = lengthTime;
		clip.AddEvent(evt);
		
		gameObject.animation.AddClip(clip,fallClipName);		
	}
	
	
	public void BombFallStop()
	{		
		explosionInstance = Instantiate(this.explosion) as GameObject;
		explosionInstance.transform.parent = enemyTransform.parent;
		explosionInstance.transform.localPosition = enemyTransform.localPosition;
		
		GameObject mesh = enemyTransform.FindChild("Bomb").gameObject;
		mesh.active = false;
		
		// The explosion stays visible for 0.6 seconds before FixedUpdate hides it.
		this.stopTime = Time.time + 0.6f;
		snowMenDeath();	
		MainCamera.ShakeCamera();
	}
	
	void FixedUpdate()
	{
		// An explosion exists only after BombFallStop, so the bomb is removed only after it has
		// landed.
		if(explosionInstance != null && Time.time > this.stopTime) {
			if(explosionInstance.renderer != null) {
				explosionInstance.renderer.enabled = false;
			}
			Destroy(explosionInstance,2f);
			Destroy(this.transform.parent.gameObject,2f);			
		}
	}
	
	void snowMenDeath() {
		var snowMans = FindObjectsOfType(typeof(SnowMan)) as SnowMan[];
        foreach (SnowMan sm in snowMans) {
			// Only snowmen closer than explosionRadius die, measured on the plane as
			// countDistanceBetweenObjects gives it.
			if(countDistanceBetweenObjects(this.gameObject,sm.gameObject) < this.explosionRadius) {
				sm.DeathFromMassDestructionWeapon();
			}			
        }	
	}
	
	/// <summary>
	/// Distance in world x and y only. Depth is ignored, so objects at different z can still count
	/// as close.
	/// </summary>
	public static float countDistanceBetweenObjects (GameObject obj1, GameObject obj2) {
		return Mathf.Sqrt(Mathf.Pow(obj1.transform.position.x-obj2.transform.position.x,2)+Mathf.Pow(obj1.transform.position.y-obj2.transform.position.y,2));
	}
}
