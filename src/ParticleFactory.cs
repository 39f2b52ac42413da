using UnityEngine;

public static class ParticleFactory
{
	public static void ShowParticle(GameObject obj, ParticleType type, Vector3 offset = default(Vector3)) { }
}
