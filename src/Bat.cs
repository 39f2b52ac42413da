/*
 * A bat enemy that wakes on its first hit and dies on its second. Waking builds a short runtime
 * clip whose end event calls PlayFlyAnimation, which builds a random flight clip whose end event
 * destroys the bat. PlayFlyAnimation also sets the fly state, so bats started straight into flight
 * by WindowWicked die on their first hit.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class Bat : Enemy
{
	private enum State
	{
		idle = 1,
		fly = 2,
		death = 3
	}
	
	private enum TypeAnim
	{
		line = 1,
		rotate = 2,
		smooth = 3
	}
	
	private State state = State.idle;
	
	public override void OnHit()
	{
		switch (state)
		{
		case State.idle:
					// The controller counts down waking bats and returns true only on the call
					// that brings its count to zero, which unlocks the achievement.
					BatController batController = FindObjectOfType( typeof( BatController ) ) as BatController;
					
			if( batController.BatWakedUp() )
			{
				AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.AllMiceOnTree,gameObject);
			}
				
			state = State.fly;
			
			//change collider
			CapsuleCollider collider = enemyTransform.collider as CapsuleCollider;
			// The flying bat gets a shorter, thinner capsule with its center moved to y -0.03;
			// bats spawned by WindowWicked skip this branch and keep the sizes set there.
			collider.height = 0.45f;
			collider.radius = 0.11f;
			collider.center = new Vector3(0.0f, -0.03f, collider.center.z);
			PlayRotateAnimation(Random.value >= 0.5f);
			break;
		case State.fly:
			state = State.death;
			animation.Stop();
			Anim.Play("idle");
			enemyTransform.localRotation = Quaternion.identity;
			if (deathScore > 0) { AddScore(deathScore); }
			this.PlayAudioSource(deathSound);
			Fall(1.5f, "fall", -2.5f);
			break;
		}
	}
	
	private void AddRotateKeyFrame(AnimationCurve rotateX, AnimationCurve rotateY, AnimationCurve rotateZ, AnimationCurve rotateW, float timeKey, Quaternion q)
	{
		rotateX.AddKey(timeKey, q.x); 
		rotateY.AddKey(timeKey, q.y);
		rotateZ.AddKey(timeKey, q.z);
		rotateW.AddKey(timeKey, q.w);
	}

	private void PlayRotateAnimation(bool bLeft = true)
	{
		Anim.Play("wake");
		
		AnimationCurve rotateX = new AnimationCurve();
		AnimationCurve rotateY = new AnimationCurve();
		AnimationCurve rotateZ = new AnimationCurve();
		AnimationCurve rotateW = new AnimationCurve();
		
		float timeToRotate = 0.08f;
		
		// Starts from a 180 degree z rotation and turns to 330 degrees for left or 30 for right
		// within 0.08 seconds, while the position curves below move 0.12 up and 0.12 sideways, +x
		// for left and -x for right.
		AddRotateKeyFrame(rotateX, rotateY, rotateZ, rotateW, 0.0f, Quaternion.Euler(0.0f, 0.0f, 180.0f) );
		AddRotateKeyFrame(rotateX, rotateY, rotateZ, rotateW, timeToRotate, Quaternion.Euler(0.0f, 0.0f, bLeft ? 330 : 30) );
		
		AnimationClip clip = new AnimationClip();
		clip.name = "wake";

		clip.SetCurve(string.Empty, typeof(Transform), "localRotation.x", rotateX);
		clip.SetCurve(string.Empty, typeof(Transform), "localRotation.y", rotateY);
		clip.SetCurve(string.Empty, typeof(Transform), "localRotation.z", rotateZ);
		clip.SetCurve(string.Empty, typeof(Transform), "localRotation.w", rotateW);
		
		float offset = 0.12f;

		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", AnimationCurve.Linear(0.0f, enemyTransform.localPosition.x, timeToRotate, enemyTransform.localPosition.x + (bLeft ? offset : -offset)) );
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", AnimationCurve.Linear(0.0f, enemyTransform.localPosition.y, timeToRotate, enemyTransform.localPosition.y + offset ) );
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", AnimationCurve.Linear(0.0f, enemyTransform.localPosition.z, timeToRotate, enemyTransform.localPosition.z ) );
		
				
		// At the clip's last key the event calls PlayFlyAnimation with 1 for left and 0 for right,
		// chaining the wake into the flight clip.
		AnimationEvent animationEvent = new AnimationEvent();
		animationEvent.time = timeToRotate;
		animationEvent.functionName = "PlayFlyAnimation";
		animationEvent.intParameter = bLeft ? 1 : 0;
		clip.AddEvent(animationEvent);
	
		//Set the wrap mode.
		clip.wrapMode = WrapMode.Once;
		//Create an Animation from the Clip.
		animation.AddClip(clip, clip.name);
		//Play the Animation.
		animation.Play(clip.name);
	}
	
	/// <summary>
	/// Builds a one-off flight clip from the bat's current local pose; left == 1 turns it to 330
	/// degrees, any other value to 30. Every branch keys position at time 0 and at its own end
	/// time.
	/// </summary>
	public void PlayFlyAnimation(int left)
	{
		this.PlayAudioSource(hitSound);
		state = State.fly;
		enemyTransform.localRotation = Quaternion.Euler(0.0f, 0.0f, left == 1 ?  330 :  30);
		Anim.Play("fly");
		
		float timeToFly = 3.0f;
		
		AnimationClip clip = new AnimationClip();
		clip.name = "fly";
		
		float	xFly = 1.5f;
		float	yFly = 2f;

		
		AnimationCurve posX = new AnimationCurve();
		AnimationCurve posY = new AnimationCurve();
		AnimationCurve posZ = new AnimationCurve();
		
		AnimationCurve rotateX = new AnimationCurve();
		AnimationCurve rotateY = new AnimationCurve();
		AnimationCurve rotateZ = new AnimationCurve();
		AnimationCurve rotateW = new AnimationCurve();
		
		AddRotateKeyFrame(rotateX, rotateY, rotateZ, rotateW, 0.0f, enemyTransform.localRotation );

		// Random.Range with float bounds returns a value from 1.0 to 3.99, and the int cast
		// truncates it to 1, 2 or 3; for example 2.7 becomes rotate.
		switch((TypeAnim)(int)Random.Range(1.0f,3.99f))
		{
		case TypeAnim.line:
				posX.AddKey(0.0f, enemyTransform.localPosition.x);
				posY.AddKey(0.0f, enemyTransform.localPosition.y);
				posZ.AddKey(0.0f, enemyTransform.localPosition.z);

				// Straight climb over 10.5 s (3 * 3.5): x moves 6 units (4 * 1.5) toward the
				// chosen side and y rises 4 (2 * 2).
				timeToFly *= 3.5f;
				posX.AddKey(timeToFly, enemyTransform.localPosition.x + (left == 1 ? 1 : -1) * 4*xFly);
				posY.AddKey(timeToFly, enemyTransform.localPosition.y + 2.0f*yFly);
				posZ.AddKey(timeToFly, enemyTransform.localPosition.z);
				break;
		case TypeAnim.rotate:
				posX.AddKey(0.0f, enemyTransform.localPosition.x);
				posY.AddKey(0.0f, enemyTransform.localPosition.y);
				posZ.AddKey(0.0f, enemyTransform.localPosition.z);
	
				// By 0.9 s the bat turns 80 degrees and drifts 0.3 toward its side, by 2.1 s it
				// swings 0.95 the other way, and at 4.6 s (3 + 1.6) it ends 9 units (2 * 3 * 1.5)
				// on that other side and 4 higher. Rotation keys stop at 0.9 s, so the angle holds
				// from there.
				int rotateAngle0 = 80;
				float time = timeToFly*0.3f;	
				AddRotateKeyFrame(rotateX, rotateY, rotateZ, rotateW, time, Quaternion.Euler(0.0f, 0.0f, left == 1 ? enemyTransform.localRotation.eulerAngles.z + rotateAngle0 : enemyTransform.localRotation.eulerAngles.z - rotateAngle0) );
				posX.AddKey(time, enemyTransform.localPosition.x + (left == 1 ? 1 : -1)*0.3f);
				posY.AddKey(time, enemyTransform.localPosition.y + 0.3f);
				time = timeToFly*0.7f;
				posX.AddKey(time, enemyTransform.localPosition.x + (left == 1 ? -1 : 1)*0.95f);
				posY.AddKey(time, enemyTransform.localPosition.y + 0.9f);
				timeToFly += 1.6f;
				time = timeToFly;
				posX.AddKey(time, enemyTransform.localPosition.x + 2*(left == 1 ? -1 : 1)*3*xFly);
				posY.AddKey(time, enemyTransform.localPosition.y + 2.0f*yFly);
				posZ.AddKey(timeToFly, enemyTransform.localPosition.z);
				break;

		case TypeAnim.smooth:
				// Gentle path over 3 s: a 20 degree turn with a step of 0.3 sideways and 0.6 up at
				// 0.9 s, ending 1.5 sideways and 2 higher.
				int rotateAngle1 = 20;
				posX.AddKey(0.0f, enemyTransform.localPosition.x);
				posY.AddKey(0.0f, enemyTransform.localPosition.y);
				posZ.AddKey(0.0f, enemyTransform.localPosition.z);
				float time1 = timeToFly*0.3f;
				AddRotateKeyFrame(rotateX, rotateY, rotateZ, rotateW, time1, Quaternion.Euler(0.0f, 0.0f, left == 1 ? enemyTransform.localRotation.eulerAngles.z + rotateAngle1 : enemyTransform.localRotation.eulerAngles.z - rotateAngle1) );
				posX.AddKey(time1, enemyTransform.localPosition.x + (left == 1 ? 1 : -1)*0.3f);
				posY.AddKey(time1, enemyTransform.localPosition.y + 0.6f);
				posX.AddKey(timeToFly, enemyTransform.localPosition.x + (left == 1 ? 1 : -1)*xFly);
				posY.AddKey(timeToFly, enemyTransform.localPosition.y + yFly);
				posZ.AddKey(timeToFly, enemyTransform.localPosition.z);
				break;
		}
		
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", posX);
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", posY);
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", posZ);
		
		clip.SetCurve(string.Empty, typeof(Transform), "localRotation.x", rotateX);
		clip.SetCurve(string.Empty, typeof(Transform), "localRotation.y", rotateY);
		clip.SetCurve(string.Empty, typeof(Transform), "localRotation.z", rotateZ);
		clip.SetCurve(string.Empty, typeof(Transform), "localRotation.w", rotateW);
		
		AnimationEvent animationEvent = new AnimationEvent();
		// timeToFly holds the end time of whichever branch ran (10.5, 4.6 or 3 s), so the destroy
		// event fires when the path finishes.
		animationEvent.time = timeToFly;
		animationEvent.functionName = "StopAnimation";
		clip.AddEvent(animationEvent);
			
		//Create an Animation from the Clip.
		animation.AddClip(clip, clip.name);
		//Play the Animation.
		animation.Play(clip.name);
	}
	
	public override void FallStop()
	{
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Target of the flight clip's end event; a bat that flies off without being shot again is
	/// destroyed here.
	/// </summary>
	private void StopAnimation()
	{
		Destroy(gameObject);
	}
}
