using UnityEngine;

/// <summary>
/// Plays a particle effect on an object: the prefab "Particles/TYPE" from Resources, put at the
/// object plus offset as its child and removed once its particle system has run its duration.
/// </summary>
public static class ParticleFactory
{
	public static void ShowParticle(GameObject obj, ParticleType type, Vector3 offset = default(Vector3))
	{
		GameObject particle = Object.Instantiate(Resources.Load("Particles/" + type), obj.transform.position + offset, Quaternion.identity) as GameObject;
		particle.transform.parent = obj.transform;
		Object.Destroy(particle, particle.particleSystem.duration);
	}
}
