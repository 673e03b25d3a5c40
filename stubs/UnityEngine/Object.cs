// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int count;
		internal bool destroyed;
		internal int id = ++count;

		public string name { get; set; }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static implicit operator bool(Object o) { return Alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && !Alive(this)); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Host.Destroy(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.persistent = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Host.LiveObjects().SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c) && Alive(c));
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Instantiate(original, position, rotation);
		}

		internal Object Copy()
		{
			var copy = (Object)MemberwiseClone();
			copy.id = ++count;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool persistent;
		internal bool isPrefab;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			AddInternal(new Transform());
			Host.Register(this);
		}

		internal GameObject(string name, bool register)
		{
			this.name = name;
			if (register) Host.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject gameObject { get { return this; } }

		internal bool activeInHierarchy
		{
			get { return activeSelf && !isPrefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { Host.SetActive(this, value, false); }
		}

		public void SetActiveRecursively(bool state) { Host.SetActive(this, state, true); }

		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }

		public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }

		internal T AddInternal<T>(T c) where T : Component
		{
			c.go = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			Component c = AddInternal((Component)Activator.CreateInstance(type));
			c.name = name;
			Host.Joined(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && Alive(c));
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type && Alive(c));
		}

		public Component[] GetComponents(Type type)
		{
			return components.Where(c => type.IsInstanceOfType(c) && Alive(c)).ToArray();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return Host.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).ToArray();
		}

		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
			foreach (GameObject go in Host.LiveObjects())
			{
				if (go.name != parts[0] || (path.StartsWith("/") && go.transform.parent != null)) continue;
				Transform t = go.transform;
				for (int i = 1; t != null && i < parts.Length; i++)
					t = t.children.FirstOrDefault(c => c.gameObject.name == parts[i] && c.gameObject.activeInHierarchy);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		/// <summary>
		/// Any string is accepted as a tag here, so a tag that is not defined gives an empty array
		/// (and FindWithTag gives null), unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.LiveObjects().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.transform; } }

		public string tag { get { return go.tag; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }

		public Component GetComponent(string type) { return go.GetComponent(type); }

		public Component GetComponentInChildren(Type type) { return go.GetComponentsInChildren(type).FirstOrDefault(); }

		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }
		public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }
		public NetworkView networkView { get { return (NetworkView)GetComponent(typeof(NetworkView)); } }
		public ParticleEmitter particleEmitter { get { return (ParticleEmitter)GetComponent(typeof(ParticleEmitter)); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }

		public void BroadcastMessage(string methodName)
		{
			Host.Send(Host.Tree(go), methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			var chain = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) chain.Add(t.gameObject);
			Host.Send(chain, methodName, value, true, options);
		}

		internal virtual void Cloned() { }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (go != null && go.activeInHierarchy) Host.Switched(this, value);
			}
		}

		internal virtual void Enabled() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int resumeFrame;
		internal Coroutine waitFor;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message)
		{
			Host.Errors.Add(message.ToString());
			Console.Error.WriteLine(message);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type argument is ignored, so AddComponent here never adds the required component,
		/// unlike Unity, which adds it automatically.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public sealed class RPC : Attribute { }
}
