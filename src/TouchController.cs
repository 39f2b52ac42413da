using UnityEngine;

/// <summary>
/// The player, carrying the main camera: the move stick moves it within minLimit..maxLimit and a
/// tap on the throw stick sends a snowball at the middle of the view. Settings' left_right ON
/// moves with the left stick and throws with the right (as Joystick gives the move stick its fade
/// timer); OFF swaps them.
/// </summary>
public class TouchController : MonoBehaviour
{
	public Vector3 minLimit;
	public Vector3 maxLimit;
	public Joystick leftJoystick;
	public Joystick rightJoystick;
	public GameObject snowBall;
	// Units per second at full deflection.
	public float speed = 1f;

	private PlaneScroller planeScroller;
	// The scene gives the left stick the move finger (with its arrows).
	private int leftRight = (int)ToggleState.ON;

	void Start()
	{
		planeScroller = FindObjectOfType(typeof(PlaneScroller)) as PlaneScroller;
	}

	void Update()
	{
		if (Settings.GetPref(Settings.Prefs.left_right) != leftRight)
		{
			SwapFingers();
		}
		// Both pads are off (EnableTouchPads): their last state is stale.
		if (!leftJoystick.gameObject.active)
		{
			return;
		}

		bool leftMoves = leftRight == (int)ToggleState.ON;
		Joystick move = leftMoves ? leftJoystick : rightJoystick;
		Joystick shoot = leftMoves ? rightJoystick : leftJoystick;

		// Only a deflected stick moves, so a position set from outside (the castle bonus) stays.
		if (move.position != Vector2.zero)
		{
			Vector3 p = transform.position + (Vector3)move.position * speed * Time.deltaTime;
			transform.position = new Vector3(Mathf.Clamp(p.x, minLimit.x, maxLimit.x), Mathf.Clamp(p.y, minLimit.y, maxLimit.y), p.z);
		}
		if (shoot.State == Joystick.States.Down)
		{
			Throw();
		}
	}

	void Throw()
	{
		GameObject ball = Instantiate(snowBall, Camera.main.transform.position, Quaternion.identity) as GameObject;
		ball.GetComponent<SnowBall>().PlanScroller = planeScroller;
	}

	/// <summary>
	/// The move finger and the throw finger go with the sticks' roles; each stick puts its new
	/// finger on its own side.
	/// </summary>
	void SwapFingers()
	{
		leftRight = Settings.GetPref(Settings.Prefs.left_right);
		tk2dSprite finger = leftJoystick.FingerSprite;
		tk2dSprite[] arrows = leftJoystick.arrowSprites;
		leftJoystick.FingerSprite = rightJoystick.FingerSprite;
		leftJoystick.arrowSprites = rightJoystick.arrowSprites;
		rightJoystick.FingerSprite = finger;
		rightJoystick.arrowSprites = arrows;
		leftJoystick.InitTouchZone();
		rightJoystick.InitTouchZone();
	}

	public void EnableTouchPads(bool enable)
	{
		leftJoystick.Enable(enable);
		rightJoystick.Enable(enable);
	}
}
