using UnityEngine;

/// <summary>
/// Tap button of the menu and its screens: a tap on its collider sends message to target.
/// </summary>
public class kvButton : MonoBehaviour
{
	public GameObject target;
	public string message;

	void OnMouseUpAsButton()
	{
		target.SendMessage(message);
	}
}
