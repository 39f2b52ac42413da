using UnityEngine;

public class Smoke : MonoBehaviour {

	public GameObject smokePuffObj;

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// AlienJump calls it when the alien lands; ShowSmoke spawns a puff at the smoke's current place.
	/// </summary>
	public void StartAnimation() {
		animation.Play();
	}
	
	public void ShowSmoke() {
		GameObject smoke = Instantiate( smokePuffObj ) as GameObject;
		smoke.transform.parent = this.transform.parent;
		smoke.transform.position = this.transform.position;
	}
}
