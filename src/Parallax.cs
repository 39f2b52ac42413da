using UnityEngine;

public class Parallax : MonoBehaviour
{
	public float planSpeed;
	public int planIndex;
	public Transform parallaxTransform;

	public float PlanSpeed { get { return planSpeed; } set { planSpeed = value; } }
	public int PlanIndex { get { return planIndex; } set { planIndex = value; } }
}
