// Stand-in for the Unity engine's renderers, materials, meshes, cameras and particle systems: they hold what the player would see; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Material() { }
		public Material(Material source) { color = source.color; renderQueue = source.renderQueue; name = source.name; }
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; } = 2000;
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = { new Material() };
		bool m_Owned;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		/// <summary>
		/// True whenever enabled on an active object; in Unity it is true only while some camera
		/// renders it.
		/// </summary>
		public bool isVisible { get { return m_Enabled && gameObject.active; } }
		/// <summary>Each renderer gets its own copies of its materials on first use, as in Unity.</summary>
		public Material[] materials
		{
			get { if (!m_Owned) { m_Materials = m_Materials.Select(m => m == null ? null : new Material(m)).ToArray(); m_Owned = true; } return m_Materials; }
			set { m_Materials = value; m_Owned = true; }
		}
		public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { materials = new[] { value }; } }
		/// <summary>The world-space box of its mesh (a unit quad when it has none).</summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter mf = GetComponent<MeshFilter>();
				Bounds local = mf != null && mf.sharedMesh != null && mf.sharedMesh.vertexCount > 0 ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, new Vector3(1, 1, 0));
				// Only the min and max corners are transformed, so under rotation this box need
				// not enclose the mesh, whereas Unity's bounds enclose the whole transformed box.
				Bounds world = new Bounds(transform.TransformPoint(local.min), Vector3.zero);
				world.Encapsulate(transform.TransformPoint(local.max));
				return world;
			}
		}
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class Mesh : Object
	{
		List<int[]> m_Triangles = new List<int[]> { new int[0] };
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Bounds bounds { get; set; }
		public int vertexCount { get { return vertices.Length; } }
		public int subMeshCount
		{
			get { return m_Triangles.Count; }
			set { while (m_Triangles.Count < value) m_Triangles.Add(new int[0]); if (value < m_Triangles.Count) m_Triangles.RemoveRange(value, m_Triangles.Count - value); }
		}
		/// <summary>
		/// Assigning triangles leaves bounds unchanged here, whereas Unity recalculates them.
		/// </summary>
		public int[] triangles { get { return m_Triangles.SelectMany(t => t).ToArray(); } set { m_Triangles = new List<int[]> { value }; } }
		public void SetTriangles(int[] triangles, int submesh) { m_Triangles[submesh] = triangles; }
		public int[] GetTriangles(int submesh) { return m_Triangles[submesh]; }
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; normals = new Vector3[0]; m_Triangles = new List<int[]> { new int[0] }; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		/// <summary>
		/// Every normal becomes Vector3.back whatever the triangles, while Unity computes normals
		/// from the triangles.
		/// </summary>
		public void RecalculateNormals() { normals = vertices.Select(v => Vector3.back).ToArray(); }
	}

	public sealed class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } set { m_Mesh = value; } }
	}

	public sealed class Camera : Behaviour
	{
		[SerializeField] float m_OrthographicSize = 5f;
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main { get { return (Engine.FindObjects(typeof(Camera)) as Camera[]).FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
		public static Camera mainCamera { get { return main; } }

		/// <summary>Orthographic: pixels map onto the view of half-height orthographicSize around the camera; z is the distance in front.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / pixelWidth - 0.5f) * 2f * m_OrthographicSize * aspect,
				c.y + (position.y / pixelHeight - 0.5f) * 2f * m_OrthographicSize, c.z + position.z);
		}
	}

	public sealed class ParticleSystem : Component
	{
		[SerializeField] float m_EmissionRate = 10f, m_Duration = 1f;
		public float emissionRate { get { return m_EmissionRate; } set { m_EmissionRate = value; } }
		public float duration { get { return m_Duration; } set { m_Duration = value; } }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)System.Activator.CreateInstance(typeof(T), true); }
	}
}
