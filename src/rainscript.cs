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
		Particle[] array = particleEmitter.particles;
		int[] array2 = new int[array.Length];
		int num = 0;
		int i;
		// Only the first particleCount entries are read. array2 is sized to the full array, so it
		// can hold every index.
		for (i = 0; i < particleEmitter.particleCount; i = checked(i + 1))
		{
			Particle particle = array[i];
			if (!(particle.energy <= burstEnergy))
			{
				particle.color = Color.yellow;
				array[i] = particle;
				if (explosionObject)
				{
					UnityEngine.Object.Instantiate(explosionObject, particle.position, Quaternion.identity);
				}
			}
			else
			{
				// Indexes of the particles that are kept are gathered first, so the new array can
				// be sized to exactly num.
				int num3 = num;
				num = checked(num3 + 1);
				array2[num3] = i;
			}
		}
		Particle[] array5 = new Particle[num];
		for (int j = 0; j < num; j = checked(j + 1))
		{
			array5[j] = array[array2[j]];
		}
		// The emitter receives only the kept particles. An empty array clears it.
		particleEmitter.particles = array5;
	}

	public virtual void Main()
	{
	}
}
