// Stand-in for the Unity engine's colliders and rigidbodies: world-space boxes checked each fixed step (Engine), simple gravity and forces.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		internal abstract Bounds LocalBounds();

		/// <summary>The world-space box around the collider.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBounds();
				Vector3 min = local.min, max = local.max;
				Bounds world = new Bounds(transform.TransformPoint(min), Vector3.zero);
				for (int i = 1; i < 8; i++)
					world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z)));
				return world;
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] Vector3 m_Size = Vector3.one;
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
		internal override Bounds LocalBounds() { return new Bounds(m_Center, m_Size); }
	}

	public sealed class SphereCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] float m_Radius = 0.5f;
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		internal override Bounds LocalBounds() { return new Bounds(m_Center, Vector3.one * (2 * m_Radius)); }
	}

	public sealed class CapsuleCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] float m_Radius = 0.5f, m_Height = 2f;
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }
		internal override Bounds LocalBounds()
		{
			return new Bounds(m_Center, new Vector3(2 * m_Radius, Mathf.Max(m_Height, 2 * m_Radius), 2 * m_Radius));
		}
	}

	public sealed class Rigidbody : Component
	{
		[SerializeField] float m_Mass = 1f;
		[SerializeField] bool m_UseGravity = true;
		Vector3 m_Force;
		public float mass { get { return m_Mass; } set { m_Mass = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public Vector3 velocity { get; set; }
		public void AddForce(Vector3 force) { m_Force += force; }

		internal void Integrate(float dt)
		{
			Vector3 v = velocity + m_Force * (dt / Mathf.Max(m_Mass, 1e-6f));
			// Gravity is a fixed downward 9.81 here, where Unity uses the changeable
			// Physics.gravity setting.
			if (m_UseGravity) v += new Vector3(0f, -9.81f, 0f) * dt;
			m_Force = Vector3.zero;
			velocity = v;
			transform.position += v * dt;
		}
	}
}
