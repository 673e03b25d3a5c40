/*
 * Recolours every particle of the legacy emitter each frame, blending from CloudColor to
 * CloudHighlight by height.
 */
using System;
using UnityEngine;

[Serializable]
public class VolumetriccloudScript : MonoBehaviour
{
	public Color CloudColor;
	public Color CloudHighlight;
	public float offset;
	public float particleHeight;
	public float CloudAlt;
	public int CloudHeight;

	public VolumetriccloudScript()
	{
		offset = 0.2f;
		CloudHeight = 660;
	}

	public virtual void LateUpdate()
	{
		CloudAlt = transform.position.y - 30;
		Particle[] particles = particleEmitter.particles;
		for (int i = 0; i < particles.Length; i++)
		{
			// With the object at y 100, a particle at y 400 gives (400 - 70) / 660 - 0.2 = 0.3.
			// Lerp clamps values outside 0 to 1.
			particleHeight = (particles[i].position.y - CloudAlt) / CloudHeight - offset;
			particles[i].color = Color.Lerp(CloudColor, CloudHighlight, particleHeight);
		}
		particleEmitter.particles = particles;
	}
}
