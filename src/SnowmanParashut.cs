/*
 * Runs a parachuting snowman that steers toward the camera's x. While falling, it drops at 3
 * units/s and slides sideways at 4. Once it is near the camera's height or below world y 0.6, it
 * switches to the flying visuals and moves at 0.2 down and 1 sideways. It is destroyed when its
 * local y drops below yMin. A hit scores, shows the death visuals, disables this script and hands
 * the body to Fall; FallStop then destroys it.
 */
using UnityEngine;

public class SnowmanParashut : Enemy {

	public GameObject Fly;
	public GameObject Falls;
	public GameObject Death;

	public bool falled;
	float yMin = -1;
	float fallSpeed = 3;
	float flySpeed = 0.2f;
	float moveFallSpeed = 4;
	float moveSpeed = 1;
	// Use this for initialization
	void Start () {
		Falls.SetActiveRecursively(true);
		Death.SetActiveRecursively(false);
		Fly.SetActiveRecursively(false);
	}
	
	public override void FallStop() {
		Destroy(gameObject);
	}

	public void FixedUpdate () {

		// A positive deltaX means the camera is to the right, so sideSpeed is positive. deltaY is
		// the snowman's height above the camera.
		float deltaX = Camera.mainCamera.transform.position.x - enemyTransform.position.x;
		float deltaY = enemyTransform.position.y - Camera.mainCamera.transform.position.y;

		float speed = flySpeed;
		float sideSpeed = deltaX > 0 ? moveSpeed : -moveSpeed;
		if (!falled) {
			// For example, with the camera at y 1.0 and the snowman at 1.15, deltaY is 0.15, so it
			// switches to flying from this step on.
			if (deltaY < 0.2f || enemyTransform.position.y < 0.6f) {
				speed = flySpeed;
				falled = true;
				Falls.SetActiveRecursively(false);
				Fly.SetActiveRecursively(true);
			} else {
				speed = fallSpeed;
				sideSpeed = deltaX > 0 ? moveFallSpeed : -moveFallSpeed;
			}
		}

		// Within 0.01 of the camera's x, the sideways move is skipped and only the descent
		// applies.
		enemyTransform.position = new Vector3(	enemyTransform.position.x + ((Mathf.Abs(deltaX) > 0.01f) ? sideSpeed * Time.deltaTime : 0),
												enemyTransform.position.y - speed * Time.deltaTime,
		                                      	enemyTransform.position.z);
		if (enemyTransform.localPosition.y < yMin) {
			Destroy(gameObject);
		}
		
	}

	public override void OnHit() {
		AddScore(deathScore);
		collider.enabled = false;
		animation.Stop();
		Death.SetActiveRecursively(true);
		Fly.SetActiveRecursively(false);
		Falls.SetActiveRecursively(false);
		// FixedUpdate no longer steers the body; the fall clip takes it down.
		enabled = false;

		Fall(1.1f, "fall", yMin);
	}
}
