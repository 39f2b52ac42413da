using UnityEngine;

public class SnowmanPreloader : MonoBehaviour
{
	public tk2dTextMesh GetLoadProgressTk2dTextMesh() { return null; }
}
