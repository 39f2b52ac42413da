using UnityEngine;

public class PulseSnowballs : MonoBehaviour
{
	public int numberOfSnowballs;
	public float positionX;
	public float positionY;
	public float space;
	public bool waveDirection;

	public void StartAnimation() { }
}
