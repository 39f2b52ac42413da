using UnityEngine;

public class MainCamera : MonoBehaviour
{
	public static void ShakeCamera() { }
}
