using UnityEngine;
using System;

/// <summary>
/// Each LateUpdate, particles whose energy is above burstEnergy are removed from the emitter,
/// spawning explosionObject at each one's position.
/// </summary>
[Serializable]
public class rainscript : MonoBehaviour
{
	public float burstEnergy;

	public Transform explosionObject;

	public rainscript()
	{
		burstEnergy = 10f;
	}

	public virtual void LateUpdate()
	{
		Particle[] particles = particleEmitter.particles;
		int[] keptIndexes = new int[particles.Length];
		int keptCount = 0;
		int i;
		// Only the first particleCount entries are read. keptIndexes is sized to the full array, so it
		// can hold every index.
		for (i = 0; i < particleEmitter.particleCount; i++)
		{
			Particle particle = particles[i];
			if (!(particle.energy <= burstEnergy))
			{
				particle.color = Color.yellow;
				particles[i] = particle;
				if (explosionObject)
				{
					UnityEngine.Object.Instantiate(explosionObject, particle.position, Quaternion.identity);
				}
			}
			else
			{
				// Indexes of the particles that are kept are gathered first, so the new array can
				// be sized to exactly keptCount.
				keptIndexes[keptCount++] = i;
			}
		}
		Particle[] keptParticles = new Particle[keptCount];
		for (int j = 0; j < keptCount; j++)
		{
			keptParticles[j] = particles[keptIndexes[j]];
		}
		// The emitter receives only the kept particles. An empty array clears it.
		particleEmitter.particles = keptParticles;
	}

	public virtual void Main()
	{
	}
}
