/*
 * Runs a window: after the base hit handling, it tells the House on its parent that it broke,
 * passing itself.
 */
using UnityEngine;

public class Window : Enemy {

	public override void OnHit() {
		base.OnHit();
		House house = enemyTransform.parent.GetComponent<House>();
		house.MarkWindowBroken(this.gameObject);
	}
}
