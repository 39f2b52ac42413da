using UnityEngine;

/// <summary>
/// One scrolling layer. PlanSpeed is how fast it scrolls past as the player moves: 1 keeps it
/// still in the world, lower follows the player part of the way (farther layers are slower), 0
/// moves with the view.
/// </summary>
public class Parallax : MonoBehaviour
{
	public float planSpeed;
	public int planIndex;
	public Transform parallaxTransform;

	private Transform player;
	private Vector3 lastPlayerPosition;

	public float PlanSpeed { get { return planSpeed; } set { planSpeed = value; } }
	public int PlanIndex { get { return planIndex; } set { planIndex = value; } }

	void Awake()
	{
		parallaxTransform = transform;
	}

	void Start()
	{
		player = (FindObjectOfType(typeof(TouchController)) as TouchController).transform;
		lastPlayerPosition = player.position;
	}

	// After the player has moved this frame.
	void LateUpdate()
	{
		Vector3 delta = player.position - lastPlayerPosition;
		lastPlayerPosition = player.position;
		parallaxTransform.position += new Vector3(delta.x, delta.y, 0f) * (1f - planSpeed);
	}
}
