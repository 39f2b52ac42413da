/*
 * Manages one layer of cages, darkened by a black RageSpline fill whose alpha sets how dim it
 * looks. The manager calls Initialize with the starting alpha and the step sizes. FadeIn then
 * animates the layer forward and larger over 0.3 s, while FixedUpdate lowers the alpha by
 * deltaAlpha at a matching rate. Start counts the SnowmanInCage children, and OnCageDestroyed
 * counts down. When the count reaches zero, the parent manager is told.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class PlanSnowmanInCage : MonoBehaviour {
	
	RageSpline plane;
	int countCages = 0;
	
	float planAlpha = 0;
	float deltaZ = 0;
	float deltaScale = 0;
	
	void Start () {
		SnowmanInCage[] cages = GetComponentsInChildren<SnowmanInCage>();
		countCages = cages.Length;
	}
	
	/// <summary>
	/// The RageSpline is fetched lazily because Initialize runs right after Instantiate, before
	/// this component's Start.
	/// </summary>
	void updatePlaneColor(float alpha) {
		if (plane == null) {
			plane = GetComponent<RageSpline>();
		}
		plane.SetFillColor1(new Color(0, 0, 0, alpha));
		plane.RefreshMesh();
	}
	
	bool isFadeIn = false;
	float alphaSpeed = 0;
	float targetAlpha = 0;
	float deltaAlpha = 0;
	
	public void Initialize (float planAlpha, float deltaAlpha, float deltaScale, float deltaZ) {
		this.planAlpha = planAlpha;
		this.deltaAlpha = deltaAlpha;
		this.deltaScale = deltaScale;
		this.deltaZ = deltaZ;
		updatePlaneColor(planAlpha);
	}
	
	public void OnCageDestroyed() {
		countCages--;
		// This is true only on the call that uses up the count from Start. Later calls go below
		// zero and never report again.
		if (countCages == 0) {
			PlanSnowmanInCageManager planSnowmanInCageManager = gameObject.transform.parent.GetComponent<PlanSnowmanInCageManager>();
			D.Assert(planSnowmanInCageManager!=null);
			planSnowmanInCageManager.OnPlanDestroyed();
			
		}
	}
	
	void FixedUpdate () {
		if (isFadeIn) {
			// alphaSpeed covers deltaAlpha within timeFadeIn, e.g. 0.25 / 0.3 ≈ 0.83 alpha per
			// second.
			planAlpha -= alphaSpeed * Time.deltaTime;
			
			// Clamping at the target stops the fade from overshooting and ends the fade.
			if (planAlpha < targetAlpha) {
				planAlpha = targetAlpha;
				isFadeIn = false;
			}
			
			updatePlaneColor(planAlpha);
		}
	}
	
	public void ActivateChainColliders() {
		SnowmanInCage[] snowmans = GetComponentsInChildren<SnowmanInCage>();
		foreach (SnowmanInCage snowman in snowmans) {
			snowman.ActivateChainColliders();
		}
	}
	
	public void FadeIn() {
		float timeFadeIn = 0.3f;
		
		AnimationClip thisAnimation = new AnimationClip();
		thisAnimation.SetCurve(string.Empty, typeof(Transform), "localScale.x", AnimationCurve.Linear(0, transform.localScale.x, timeFadeIn, transform.localScale.x+deltaScale));
		thisAnimation.SetCurve(string.Empty, typeof(Transform), "localScale.y", AnimationCurve.Linear(0, transform.localScale.y, timeFadeIn, transform.localScale.y+deltaScale));
		thisAnimation.SetCurve(string.Empty, typeof(Transform), "localScale.z", AnimationCurve.Linear(0, transform.localScale.z, timeFadeIn, transform.localScale.z+deltaScale));
		thisAnimation.SetCurve(string.Empty, typeof(Transform), "localPosition.x", AnimationCurve.Linear(0, transform.localPosition.x, timeFadeIn, transform.localPosition.x));
		thisAnimation.SetCurve(string.Empty, typeof(Transform), "localPosition.y", AnimationCurve.Linear(0, transform.localPosition.y, timeFadeIn, transform.localPosition.y));
		// Moving z back by deltaZ shifts the layer one slot forward, since the manager spaces
		// layers one unit apart in z.
		thisAnimation.SetCurve(string.Empty, typeof(Transform), "localPosition.z", AnimationCurve.Linear(0, transform.localPosition.z, timeFadeIn, transform.localPosition.z-deltaZ));
		
		thisAnimation.name = "fadeIn";
		animation.AddClip(thisAnimation, thisAnimation.name);
        animation.Play(thisAnimation.name);
		
		isFadeIn = true;
		// For example, a layer at index 2 starts at alpha 0.5 and fades to 0.25, the look of index
		// 1.
		targetAlpha = planAlpha - deltaAlpha;
		alphaSpeed = deltaAlpha / timeFadeIn;
	}
}
