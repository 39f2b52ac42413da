/*
 * Animates a finger hint sprite and four arrow objects on a fixed-step timer. FixedUpdate runs
 * PulseAnimation when moveFinger is set and otherwise ShootFingerAnimation. Both work in cycles of
 * deltaTime seconds, tracked through startNewAnimation and startAnimationTime. Arrow motion uses
 * looping clips built at runtime by AddAnimationToArrow. After each cycle the arrows are snapped
 * back to the positions Start captured. MindAnimation instead shows one arrow per axis while the
 * main camera is outside fixed bounds.
 */
using UnityEngine;

public class FingerArrows : MonoBehaviour {
	/// <summary>
	/// Camera position limits for MindAnimation; topBound (-0.1) lies above bottomBound (-0.4), so
	/// the vertical "inside" band is between them.
	/// </summary>
	private const float leftBound = -0.4f;
	private const float rightBound = 0.4f;
	private const float topBound = -0.1f;
	private const float bottomBound = -0.4f;

	public GameObject left;
	public GameObject right;
	public GameObject top;
	public GameObject bottom;
	/// <summary>
	/// delta is the distance per unit of direction; deltaTime is both the clip length and the cycle
	/// length.
	/// </summary>
	public float delta = 0.2f;
	public float deltaTime;
	public bool moveFinger;
	
	private Vector3 leftArrowInitPos;
	private Vector3 rightArrowInitPos;
	private Vector3 topArrowInitPos;
	private Vector3 bottomArrowInitPos;
	
	private bool isHorizArrow;
	private bool isVertArrow;
	private float startAnimationTime;
	private bool startNewAnimation = true;

	
	/// <summary>
	/// Builds a looping clip that moves obj by delta*vect from its current local position over
	/// deltaTime, starting after startDelay. Because the start point is read at call time, the
	/// arrow must already be at its rest position when this is called.
	/// </summary>
	private void AddAnimationToArrow(GameObject obj, Vector2 vect, float startDelay) {
		AnimationClip clip = new AnimationClip();
		AnimationCurve curvePosX, curvePosY, curvePosZ;
		curvePosX = AnimationCurve.Linear(startDelay, obj.transform.localPosition.x, startDelay + deltaTime, obj.transform.localPosition.x + delta*vect.x);
		curvePosY = AnimationCurve.Linear(startDelay, obj.transform.localPosition.y, startDelay + deltaTime, obj.transform.localPosition.y + delta*vect.y);
		curvePosZ = AnimationCurve.Linear(startDelay, obj.transform.localPosition.z, startDelay + deltaTime, obj.transform.localPosition.z);
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curvePosX);
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curvePosY);
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", curvePosZ);
		clip.wrapMode = WrapMode.Loop;
		obj.animation.AddClip(clip, "moveUp");
		obj.animation.Play("moveUp");
	}
	// Use this for initialization
	void Start () {
		// The rest positions are captured only here and only when moveFinger is set; otherwise
		// they stay zero vectors.
		if(moveFinger) {
			leftArrowInitPos = left.transform.localPosition;
			rightArrowInitPos = right.transform.localPosition;
			topArrowInitPos = top.transform.localPosition;
			bottomArrowInitPos = bottom.transform.localPosition;
		}
	}
	
	private void MindAnimation() {
		Vector3 pos = Camera.mainCamera.transform.position;

		// The axis flags ensure only one clip is added per excursion. A camera left of -0.4
		// animates the right arrow, and right of 0.4 the left one. Vertical clips begin after a
		// 0.3 s delay.
		if(pos.x < leftBound && !isHorizArrow) {
			AddAnimationToArrow(right, new Vector2(1,0), 0.0f);
			isHorizArrow = true;
		}
		
		if(pos.x > rightBound && !isHorizArrow) {
			AddAnimationToArrow(left, new Vector2(-1,0), 0.0f);
			isHorizArrow = true;
		}
		
		if(pos.y > topBound && !isVertArrow) {
			AddAnimationToArrow(bottom, new Vector2(0,-1), 0.3f);
			isVertArrow = true;
		}
		
		if(pos.y < bottomBound && !isVertArrow) {
			AddAnimationToArrow(top, new Vector2(0,1), 0.3f);
			isVertArrow = true;
		}
		
		// Back inside the band: stop both arrows, restore them, and clear the flag so the next
		// excursion adds a fresh clip.
		if(pos.x < rightBound && pos.x > leftBound) {
			right.animation.Stop(); left.animation.Stop();
			right.transform.localPosition = rightArrowInitPos; left.transform.localPosition = leftArrowInitPos;
			isHorizArrow = false;
		}
		
		if(pos.y < topBound && pos.y > bottomBound) {
			bottom.animation.Stop(); top.animation.Stop();
			bottom.transform.localPosition = bottomArrowInitPos; top.transform.localPosition = topArrowInitPos;
			isVertArrow = false;
		}
	}
	
	/// <summary>
	/// The first call of a cycle starts clips at four times delta, resets the arrows and starts the
	/// finger fade. Once deltaTime has passed, everything is stopped and reset. The finger's scale
	/// shrinks linearly from 0.5 toward 0.25; e.g. with deltaTime 1, at 0.5 s the scale is 0.375.
	/// </summary>
	public void PulseAnimation() {
		if(startNewAnimation) {
			startNewAnimation = false;
			startAnimationTime = Time.time;
			AddAnimationToArrow(right, new Vector2(4,0), 0.0f);
			AddAnimationToArrow(left, new Vector2(-4,0), 0.0f);
			AddAnimationToArrow(bottom, new Vector2(0,-4), 0.0f);
			AddAnimationToArrow(top, new Vector2(0,4), 0.0f);
			right.transform.localPosition 	= rightArrowInitPos;
			left.transform.localPosition 	= leftArrowInitPos;
			bottom.transform.localPosition 	= bottomArrowInitPos;
			top.transform.localPosition 	= topArrowInitPos;
			Joystick.StartFingerAlphaAnimation();
		}
		// Checked in the same call, so on the step that ends a cycle the scale snaps back to 0.5
		// and the next call starts a new cycle.
		if( Time.time - startAnimationTime > deltaTime ) {
			startNewAnimation = true;
			right.animation.Stop(); left.animation.Stop(); bottom.animation.Stop(); top.animation.Stop();
			right.transform.localPosition 	= rightArrowInitPos;
			left.transform.localPosition 	= leftArrowInitPos;
			bottom.transform.localPosition 	= bottomArrowInitPos;
			top.transform.localPosition 	= topArrowInitPos;
			Joystick.StopFingerAlphaAnimation();
		}
		
		float scale;
		if(!startNewAnimation) {
			scale = 0.5f - 0.25f*((Time.time - startAnimationTime)/deltaTime);
		}else {
			scale = 0.5f;
		}
		transform.localScale = new Vector3(scale,scale, scale);
	}
	
	/// <summary>
	/// The scale 0.25/(0.5-0.25·f), where f is the elapsed fraction, grows from 0.5 toward 1.0;
	/// e.g. f=0.5 gives 0.25/0.375 ≈ 0.667. It resets to 0.5 at the cycle end.
	/// </summary>
	private void ShootFingerAnimation() {
		if(startNewAnimation) {
			startNewAnimation = false;
			startAnimationTime = Time.time;
		}
		if( Time.time - startAnimationTime > deltaTime ) {
			startNewAnimation = true;
		}
		
		float scale;
		if(!startNewAnimation) {
			scale = 0.25f / (0.5f - 0.25f*((Time.time - startAnimationTime)/deltaTime));
		}else {
			scale = 0.5f;
		}
		transform.localScale = new Vector3(scale, scale, scale);
	}
	
	//Update
	
	void FixedUpdate () {
		// Runs at fixed steps, so a cycle end is noticed on the first fixed step after deltaTime
		// has passed.
		if(moveFinger) {
			PulseAnimation();
		}else {
			ShootFingerAnimation();
		}
	}
}
