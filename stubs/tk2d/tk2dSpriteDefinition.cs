// Stand-in for 2D Toolkit's tk2dSpriteDefinition: one sprite's geometry (positions, uvs, indices) and bounds.
using UnityEngine;

[System.Serializable]
public class tk2dSpriteDefinition
{
	public string name;
	public Vector3[] positions;
	public Vector2[] uvs;
	public int[] indices;
	public int materialId;
	public Vector3[] boundsData;          // { center, size }
	public Vector3[] untrimmedBoundsData; // { center, size }

	// A blank quad of the given size centred on the origin.
	public static tk2dSpriteDefinition Quad(string name, float w, float h)
	{
		float x = w * 0.5f, y = h * 0.5f;
		var d = new tk2dSpriteDefinition();
		d.name = name;
		d.positions = new[] { new Vector3(-x, -y, 0), new Vector3(x, -y, 0), new Vector3(-x, y, 0), new Vector3(x, y, 0) };
		d.uvs = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
		d.indices = new[] { 0, 3, 1, 2, 3, 0 };
		d.boundsData = new[] { Vector3.zero, new Vector3(w, h, 0) };
		d.untrimmedBoundsData = new[] { Vector3.zero, new Vector3(w, h, 0) };
		return d;
	}
}
