/*
 * Sways the snowman back and forth along a short arc whose angle and duration are picked at random
 * in Start. CircleMoveUpStopped starts the down swing and CircleMoveDownStopped starts the up
 * swing, and their names go to AnimationFactory with each clip. If the Animation already holds a
 * clip with that name, it is replayed instead.
 */
using UnityEngine;

public class SnowmanInCage : MonoBehaviour {
	
	float circleAngel;
	float animTime;
	
	float height = 1.105f;
	
	void Start () {
		circleAngel = Random.Range(0.02f, 0.08f);
		animTime = Random.Range(2f, 4f);
		
		// The starting direction is random for each snowman.
		if (Random.Range(0f, 1f) > 0.5f) { 
			CircleUp ();
		}
		else {
			CircleDown ();
		}
	}
	
	void CircleUp () {
		if (animation!=null && animation["CircleMoveUp"]!=null) {
			animation.Play("CircleMoveUp");
		}
		else {
			AnimationFactory.CircleMove(
					gameObject, height, 
					new Vector2(3*Mathf.PI/2, 3*Mathf.PI/2+circleAngel),
					new Vector2(0, height),
					0, animTime, "CircleMoveUp", "CircleMoveUpStopped");
		}
	}
	
	void CircleDown () {
		if (animation!=null && animation["CircleMoveDown"]!=null) {
			animation.Play("CircleMoveDown");
		}
		else {
			AnimationFactory.CircleMove(
					gameObject, height, 
					new Vector2(3*Mathf.PI/2, 3*Mathf.PI/2-circleAngel),
					new Vector2(0, height),
					0, animTime, "CircleMoveDown", "CircleMoveDownStopped");
		}			
	}
	
	public void CircleMoveUpStopped() {
		CircleDown ();
	}
	
	public void CircleMoveDownStopped() {
		CircleUp();
	}
	
	/// <summary>
	/// This is forwarded to the child chain, which enables the collider of its breakable segment.
	/// </summary>
	public void ActivateChainColliders() {
		ChainOfCage chainOfCage = GetComponentInChildren<ChainOfCage>();
		chainOfCage.ActivateColliderSegmentBroken();
	}
}
