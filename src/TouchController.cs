using UnityEngine;

public class TouchController : MonoBehaviour
{
	public Vector3 minLimit;
	public Vector3 maxLimit;
	public Joystick leftJoystick;
	public Joystick rightJoystick;
	public GameObject snowBall;

	public void EnableTouchPads(bool enable) { }
}
