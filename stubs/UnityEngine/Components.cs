// Stand-in for the Unity engine: camera, and plain stand-ins for sound, lights, renderers, particles, meshes and terrain.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;

		public static Camera main
		{
			get
			{
				return Host.LiveObjects().Where(g => g.tag == "MainCamera").SelectMany(g => g.components)
					.OfType<Camera>().FirstOrDefault(c => c.enabled && !c.destroyed);
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2), w = h * Screen.width / Screen.height;
			return new Vector3(0.5f + d.x / (d.z * w) / 2, 0.5f + d.y / (d.z * h) / 2, d.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool mute { get; set; }
		public float pitch { get; set; } = 1;
		public bool playOnAwake { get; set; } = true;

		internal override void Enabled()
		{
			if (playOnAwake) Play();
		}

		/// <summary>
		/// isPlaying stays true until Stop; in Unity it turns false when the clip ends or when
		/// there is no clip.
		/// </summary>
		public void Play() { isPlaying = true; }

		/// <summary>
		/// The delay is ignored; Unity starts the clip after that many samples.
		/// </summary>
		public void Play(ulong delay) { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour
	{
		public float range { get; set; } = 10;
		public float intensity { get; set; } = 1;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
	}

	public class TrailRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		internal override void Cloned() { positions = (Vector3[])positions.Clone(); }
	}

	public class Material : Object
	{
		public Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();

		public Texture mainTexture { get; set; }

		public void SetTextureScale(string propertyName, Vector2 scale) { textureScales[propertyName] = scale; }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class MovieTexture : Texture
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public struct Particle
	{
		public Vector3 position { get; set; }
		public float energy { get; set; }
		public Color color { get; set; }
	}

	public class ParticleEmitter : Component
	{
		List<Particle> list = new List<Particle>();

		public bool emit { get; set; } = true;

		public int particleCount { get { return list.Count; } }

		public Particle[] particles
		{
			get { return list.ToArray(); }
			set { list = value.ToList(); }
		}

		/// <summary>
		/// Adds exactly one particle at the emitter's position; Unity's legacy Emit() adds a random
		/// count between minEmission and maxEmission.
		/// </summary>
		public void Emit() { list.Add(new Particle { position = transform.position, energy = 1 }); }

		internal override void Cloned() { list = list.ToList(); }
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
	}

	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain { get { return (Terrain)Object.FindObjectOfType(typeof(Terrain)); } }

		public float basemapDistance { get; set; }
		public float detailObjectDistance { get; set; }
		public float treeBillboardDistance { get; set; }
	}
}
