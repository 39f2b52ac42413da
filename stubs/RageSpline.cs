// Stand-in for the RageSpline vector-shape component: keeps its fill colour (no mesh is drawn).
using UnityEngine;

public class RageSpline : MonoBehaviour
{
	[SerializeField] protected Color fillColor1 = Color.white;

	public void SetFillColor1(Color color) { fillColor1 = color; }
	public void RefreshMesh() { }
	public Color GetFillColor1() { return fillColor1; }
}
