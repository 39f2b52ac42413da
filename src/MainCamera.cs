using UnityEngine;

/// <summary>
/// The main camera's component; ShakeCamera jolts the view for shakeTime seconds (explosions, a
/// snowball in the face) and then puts the camera back where it was.
/// </summary>
public class MainCamera : MonoBehaviour
{
	public float shakeTime = 0.5f;
	public float shakeAmount = 0.05f;

	private Vector3 restPosition;
	private float shakeEnd;

	public static void ShakeCamera()
	{
		MainCamera mainCamera = Camera.main.GetComponent<MainCamera>();
		// A shake during a shake only lasts longer; the rest position is the one before the first.
		if (mainCamera.shakeEnd == 0f)
		{
			mainCamera.restPosition = mainCamera.transform.localPosition;
		}
		mainCamera.shakeEnd = Time.time + mainCamera.shakeTime;
	}

	void Update()
	{
		if (shakeEnd == 0f)
		{
			return;
		}
		if (Time.time < shakeEnd)
		{
			transform.localPosition = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f);
		}
		else
		{
			transform.localPosition = restPosition;
			shakeEnd = 0f;
		}
	}
}
