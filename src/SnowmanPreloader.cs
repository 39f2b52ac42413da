using UnityEngine;

/// <summary>
/// The loading screen's snowman, holding the text mesh that shows the load percent.
/// </summary>
public class SnowmanPreloader : MonoBehaviour
{
	public tk2dTextMesh GetLoadProgressTk2dTextMesh()
	{
		return GetComponentInChildren<tk2dTextMesh>();
	}
}
