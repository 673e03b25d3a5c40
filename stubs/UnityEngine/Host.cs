// Stand-in for the Unity engine: the host's side (scenes, prefabs, input, frames) and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What one GUI call drew in the last GUI pass.</summary>
	public sealed class Drawn
	{
		public string kind, text, style, skin;
		public Rect rect;
		public Texture texture;
		public int depth;
		public Color color;

		public override string ToString() { return kind + " '" + text + "' " + style + " " + rect; }
	}

	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> toWake = new List<Component>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static object levelToLoad;
		static bool inFrame;
		static float fixedAccumulator;

		/// <summary>What the GUI drew in the last frame, in order.</summary>
		public static readonly List<Drawn> Drawn = new List<Drawn>();

		/// <summary>Errors the engine logged: exceptions thrown by scripts and messages with no receiver.</summary>
		public static readonly List<string> Errors = new List<string>();

		/// <summary>The RPCs this peer sent, whoever they reached: "name mode args".</summary>
		public static readonly List<string> Sent = new List<string>();

		/// <summary>Clears the scene (its objects count as destroyed), time, input and the GUI record; registered scenes stay.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
				foreach (Object o in go.components.Prepend<Object>(go)) o.destroyed = true;
			objects.Clear(); toWake.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear();
			Drawn.Clear(); Errors.Clear(); Sent.Clear(); Input.Clear(); Physics.Clear();
			levelToLoad = null; fixedAccumulator = 0;
			Time.time = 0; Time.frameCount = 0; Time.timeScale = 1;
			Application.loadedLevel = 0; Application.loadedLevelName = null; Application.quitRequested = false;
			Network.isServer = false;
			Screen.width = 1280; Screen.height = 720;
			Random.InitState(0);
		}

		/// <summary>Registers the builder that lays out a scene of the build.</summary>
		public static void AddScene(int index, string name, Action build) { scenes[index] = (name, build); }

		internal static void RequestLoad(object level) { levelToLoad = level; }

		/// <summary>Loads a registered scene now, as at the end of a frame.</summary>
		public static void LoadScene(object level)
		{
			levelToLoad = level;
			LoadPending();
		}

		/// <summary>Keeps an object out of the scene as a prefab: it gets no messages and isn't found.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			toWake.RemoveAll(c => c.go.isPrefab);
			return go;
		}

		public static void Press(string key) { Input.Press(key); }

		public static void Release(string key) { Input.Release(key); }

		/// <summary>Clicks at a GUI point (pixels, origin top left) during the next frame.</summary>
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }

		/// <summary>Clicks the middle of a rect.</summary>
		public static void Click(Rect r) { Click(r.x + r.width / 2, r.y + r.height / 2); }

		/// <summary>Runs frames of the given length.</summary>
		public static void Frame(float deltaTime = 0.02f, int count = 1)
		{
			for (int i = 0; i < count; i++) RunFrame(deltaTime);
		}

		/// <summary>Runs frames of 0.02 s for the given seconds of real time.</summary>
		public static void Run(float seconds) { Frame(0.02f, (int)Math.Round(seconds / 0.02f)); }

		/// <summary>
		/// Per frame the order is wake, Start, FixedUpdate steps, Update, invokes, coroutines,
		/// LateUpdate, one OnGUI pass per script, then deferred destroys and level loads; Unity
		/// calls OnGUI at least twice per frame (layout and repaint) and again per input event,
		/// while here the single pass both records what is drawn and answers the click.
		/// </summary>
		static void RunFrame(float dt)
		{
			Wake();
			inFrame = true;
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			StartAll();
			// There is no cap on catch-up: a long frame runs every owed FixedUpdate (a 0.1 s frame
			// runs five), whereas Unity stops at its maximum allowed timestep.
			for (fixedAccumulator += Time.deltaTime; fixedAccumulator >= Time.fixedDeltaTime - 1e-5f; fixedAccumulator -= Time.fixedDeltaTime)
			{
				float d = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Message("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.deltaTime = d;
				StartAll();
			}
			Message("Update");
			RunInvokes();
			RunCoroutines();
			Message("LateUpdate");
			Drawn.Clear();
			foreach (MonoBehaviour b in Behaviours().ToList())
			{
				if (!Live(b)) continue;
				GUI.BeginScript();
				Call(b, "OnGUI", null, false);
			}
			GUI.click = null;
			inFrame = false;
			EndFrame();
		}

		static void EndFrame()
		{
			foreach (Object o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			LoadPending();
			Input.EndFrame();
		}

		static void LoadPending()
		{
			object level = levelToLoad;
			if (level == null) return;
			var entry = level is int index
				? scenes.Where(s => s.Key == index)
				: scenes.Where(s => s.Value.name == (string)level);
			levelToLoad = null;
			foreach (GameObject go in objects.ToList())
				if (!go.transform.root.gameObject.persistent && !go.transform.root.gameObject.isPrefab) DestroyNow(go);
			foreach (var scene in entry.Take(1))
			{
				Application.loadedLevel = scene.Key;
				Application.loadedLevelName = scene.Value.name;
				Console.WriteLine("[scene] loaded " + scene.Key + " \"" + scene.Value.name + "\"");
				scene.Value.build();
			}
			Wake();
		}

		// ---- objects -------------------------------------------------------------------------

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => g.activeInHierarchy); }

		internal static List<GameObject> Tree(GameObject root)
		{
			var list = new List<GameObject> { root };
			foreach (Transform child in root.transform.children) list.AddRange(Tree(child.gameObject));
			return list;
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>();
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.go.activeInHierarchy; }

		/// <summary>A component joined an object: it wakes now inside a frame, or at the next frame when the host adds it.</summary>
		internal static void Joined(Component c)
		{
			if (inFrame) WakeOne(c);
			else toWake.Add(c);
		}

		static void Wake()
		{
			var list = toWake.ToList();
			toWake.Clear();
			foreach (Component c in list) WakeOne(c);
		}

		static void WakeOne(Component c)
		{
			if (c.destroyed || !c.go.activeInHierarchy) return;
			if (c is MonoBehaviour m && !m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake", null, false);
			}
			if (c is Behaviour b && b.enabled && !c.destroyed && c.go.activeInHierarchy) Switched(b, true);
		}

		internal static void Switched(Behaviour b, bool on)
		{
			if (on) b.Enabled();
			if (b is MonoBehaviour m && (!on || m.awoken)) Call(m, on ? "OnEnable" : "OnDisable", null, false);
		}

		internal static void SetActive(GameObject go, bool state, bool recursive)
		{
			var tree = Tree(go);
			var before = tree.Select(g => g.activeInHierarchy).ToList();
			foreach (GameObject g in recursive ? tree : tree.Take(1)) g.activeSelf = state;
			for (int i = 0; i < tree.Count; i++)
			{
				if (before[i] == tree[i].activeInHierarchy) continue;
				if (!before[i])
				{
					foreach (Component c in tree[i].components.ToList())
						if (inFrame) WakeOne(c); else toWake.Add(c);
				}
				else
				{
					coroutines.RemoveAll(r => r.owner.go == tree[i]);
					foreach (Behaviour b in tree[i].components.OfType<Behaviour>().Where(b => b.enabled).ToList()) Switched(b, false);
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in Tree(go))
				{
					foreach (Component c in g.components.ToList()) DestroyNow(c);
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				// A destroyed behaviour gets OnDisable but never OnDestroy, unlike Unity, which
				// sends OnDestroy to each destroyed script.
				if (c is Behaviour b && b.enabled && c.go.activeInHierarchy && !(c is Transform)) Switched(b, false);
				c.destroyed = true;
				if (!(c is Transform)) c.go.components.Remove(c);
				coroutines.RemoveAll(r => r.owner == c);
				invokes.RemoveAll(r => r.owner == c);
			}
			else obj.destroyed = true;
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
			foreach (GameObject g in Tree(copy)) objects.Add(g);
			foreach (GameObject g in Tree(copy))
				foreach (Component c in g.components.ToList()) Joined(c);
			return map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			map[source] = copy;
			foreach (Component c in source.components)
			{
				Component k;
				if (c is Transform t)
					k = new Transform { localPosition = t.localPosition, localRotation = t.localRotation, localScale = t.localScale, name = t.name };
				else
				{
					k = (Component)c.Copy();
					if (k is MonoBehaviour m) m.awoken = m.started = false;
					k.Cloned();
				}
				copy.AddInternal(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject g = Clone(child.gameObject, map);
				g.transform.parentT = copy.transform;
				copy.transform.children.Add(g.transform);
			}
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object k)) f.SetValue(c, k);
					else if (v is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
					{
						var a = (Object[])array.Clone();
						for (int i = 0; i < a.Length; i++)
							if (a[i] != null && map.TryGetValue(a[i], out Object e)) a[i] = e;
						f.SetValue(c, a);
					}
				}
			}
		}

		// ---- messages ------------------------------------------------------------------------

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			MethodInfo m = null;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		/// <summary>Calls a script's method by name; returns false when it has none.</summary>
		static bool Call(MonoBehaviour b, string name, object arg, bool withArg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new[] { withArg ? arg : null };
				if (m.Invoke(b, args) is IEnumerator routine) StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(b.GetType().Name + "." + name + ": " + e.InnerException);
				Console.Error.WriteLine(b.GetType().Name + "." + name + ": " + e.InnerException.Message);
			}
			return true;
		}

		static void Message(string name)
		{
			foreach (MonoBehaviour b in Behaviours().ToList())
				if (Live(b)) Call(b, name, null, false);
		}

		static void StartAll()
		{
			foreach (MonoBehaviour b in Behaviours().ToList())
			{
				if (b.started || !Live(b)) continue;
				b.started = true;
				Call(b, "Start", null, false);
			}
		}

		internal static void Send(IEnumerable<GameObject> targets, string name, object arg, bool withArg, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in targets.Where(g => g.activeInHierarchy).ToList())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
					received |= Call(b, name, arg, withArg);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Calls the [RPC] method of that name on an object's scripts.</summary>
		internal static void Rpc(GameObject go, string name, object[] args)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = Method(b.GetType(), name);
				if (m != null && m.IsDefined(typeof(RPC))) m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
		}

		// ---- invokes and coroutines ----------------------------------------------------------

		internal static void Invoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.time + time)); }

		static void RunInvokes()
		{
			foreach (var due in invokes.Where(i => i.due <= Time.time + 1e-5f).ToList())
			{
				invokes.Remove(due);
				if (!due.owner.destroyed) Call(due.owner, due.method, null, false);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				c.done = true;
				Errors.Add(c.owner.GetType().Name + " coroutine: " + e);
				Console.Error.WriteLine(c.owner.GetType().Name + " coroutine: " + e.Message);
				return;
			}
			object y = c.routine.Current;
			c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
			c.waitFor = y as Coroutine;
			c.resumeFrame = Time.frameCount + 1;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				if (Time.frameCount < c.resumeFrame || Time.time < c.resumeAt - 1e-5f || (c.waitFor != null && !c.waitFor.done)) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
	}
}
