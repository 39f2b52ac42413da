/*
 * Picks one chain segment at random as the breakable one and gives it the "chain_break" sprite.
 * Start turns off every segment's collider, and ActivateColliderSegmentBroken turns on only the
 * chosen one. SegmentBroken hands the segments below the break to the cage and starts the cage's
 * fall. The rest of the chain then moves up and destroys itself when its clip ends.
 */
#define DEBUG_LEVEL_LOG
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class ChainOfCage : MonoBehaviour {
	
	public CageWithSnowman theCage;
	
	Enemy[] chainSegments;	// те части цепи кот-е убиваемы
	Enemy chainSegmentBroken;	// кот. порвётся
	
	bool init = false;
	
	void Start () {
		// ActivateColliderSegmentBroken can call Start before Unity does, so the init flag stops
		// the random choice and collider setup from running a second time.
		if (init)
			return;
		init = true;
		
		chainSegments = GetComponentsInChildren<Enemy>();
		foreach (Enemy chainForBrake in chainSegments) {
			chainForBrake.gameObject.collider.enabled = false;
		}
		
		chainSegmentBroken = chainSegments[Random.Range(0, chainSegments.Length-1)];
		tk2dSprite segmentBrakenSprite = chainSegmentBroken.gameObject.GetComponent<tk2dSprite>();
		segmentBrakenSprite.spriteId = segmentBrakenSprite.GetSpriteIdByName("chain_break");
	}
	
	public void ActivateColliderSegmentBroken() {
		if (chainSegmentBroken == null) {
			Start();
		}
		chainSegmentBroken.gameObject.collider.enabled = true;
	}
	
	public void SegmentBroken () {
		foreach (Enemy chainForBrake in chainSegments) {
			// A segment with a smaller local y than the broken one hangs below it, so it is
			// reparented to fall with the cage; the others stay and leave with the chain.
			if (chainForBrake.gameObject.transform.localPosition.y < chainSegmentBroken.gameObject.transform.localPosition.y) {
				chainForBrake.gameObject.transform.parent = theCage.gameObject.transform;
			}
		}
		
		theCage.PlayFallAnimation();
		PlayOutAnimation();
	}
	
	void PlayOutAnimation () {
		float timeOutAnimation = 0.5f;
		
		AnimationClip thisAnimation = new AnimationClip();
		thisAnimation.SetCurve(string.Empty, typeof(Transform), "localPosition.x", AnimationCurve.Linear(0, transform.localPosition.x, timeOutAnimation, transform.localPosition.x));
		// Only y changes: the chain rises 5 units over 0.5 s, and the x and z curves just hold
		// their current values.
		thisAnimation.SetCurve(string.Empty, typeof(Transform), "localPosition.y", AnimationCurve.Linear(0, transform.localPosition.y, timeOutAnimation, transform.localPosition.y+5));
		thisAnimation.SetCurve(string.Empty, typeof(Transform), "localPosition.z", AnimationCurve.Linear(0, transform.localPosition.z, timeOutAnimation, transform.localPosition.z));
		
		AnimationEvent stopCircleMoveUp = new AnimationEvent();
		// The event fires at the clip's end and calls StopOutAnimation on this object, which
		// destroys the chain.
		stopCircleMoveUp.functionName = "StopOutAnimation";
		stopCircleMoveUp.time = timeOutAnimation;
		thisAnimation.AddEvent (stopCircleMoveUp);
		
		thisAnimation.name = "moveUp";
		animation.AddClip(thisAnimation, thisAnimation.name);
        animation.Play(thisAnimation.name);
	}
	
	void StopOutAnimation () {
		Destroy (gameObject);
	}
}
