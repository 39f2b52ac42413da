using UnityEngine;

/// <summary>
/// Loading-screen row of snowballs, space apart and centred on positionX; each pulses in turn,
/// left to right, or right to left when waveDirection is set.
/// </summary>
public class PulseSnowballs : MonoBehaviour
{
	public GameObject snowball;
	public int numberOfSnowballs;
	public float positionX;
	public float positionY;
	public float space;
	public bool waveDirection;
	private const float PULSE_TIME = 0.1f;
	private const float PULSE_SCALE = 1.5f;

	private Transform[] balls;

	public void StartAnimation()
	{
		balls = new Transform[numberOfSnowballs];
		for (int i = 0; i < numberOfSnowballs; i++)
		{
			balls[i] = (Instantiate(snowball) as GameObject).transform;
			balls[i].parent = transform;
			balls[i].localPosition = new Vector3(positionX + (i - (numberOfSnowballs - 1) / 2.0f) * space, positionY, 0);
		}
	}

	void Update()
	{
		if (balls == null)
		{
			return;
		}
		int pulse = (int)(Time.timeSinceLevelLoad / PULSE_TIME) % balls.Length;
		if (waveDirection)
		{
			pulse = balls.Length - 1 - pulse;
		}
		for (int i = 0; i < balls.Length; i++)
		{
			balls[i].localScale = Vector3.one * (i == pulse ? PULSE_SCALE : 1.0f);
		}
	}
}
