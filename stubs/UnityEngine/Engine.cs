// Stand-in for the Unity engine: the host's side, not a Unity API. Builds and loads scenes
// through the host's builders, keeps the registered prefabs, runs the frame loop (Start,
// FixedUpdate, Update, invokes, coroutines, LateUpdate, OnGUI, end-of-frame destroys and scene
// load) and passes on touches, contacts, keys, tilt and clicks. An exception inside a script is
// printed with its stack, as Unity logs it, and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class InvokeCall { public MonoBehaviour owner; public string method; public double due; public float rate; }
		class Routine { public MonoBehaviour owner; public IEnumerator it; public double due; public int frame; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Func<GameObject>> prefabMakers = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int building;

		/// <summary>The host's scene builders by scene name; Application.LoadLevel runs them.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static Action<string> Output = Console.WriteLine;
		public static string SceneName { get; private set; }
		public static int ExceptionCount { get; private set; }
		public static bool QuitRequested { get { return Application.quitRequested; } }
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed && !o.isPrefab).ToArray(); } }

		/// <summary>Forgets every object, timer, preference and input; the builders stay.</summary>
		public static void Reset()
		{
			objects.Clear(); invokes.Clear(); routines.Clear(); destroyQueue.Clear(); prefabs.Clear();
			building = 0; ExceptionCount = 0; SceneName = null;
			Time.now = Time.fixedNow = Time.realNow = 0; Time.scale = 1f; Time.frameDelta = 0f; Time.frameCount = 0;
			PlayerPrefs.values.Clear(); Input.keys.Clear(); Input.tilt = new Vector3(0, 0, -1); Input.click = null;
			Application.levelToLoad = null; Application.quitRequested = false;
			AudioListener.volume = 1f; Social.Active = null; Random.seed = 0;
		}

		public static void RegisterPrefab(string path, Func<GameObject> make) { prefabMakers[path] = make; }

		internal static GameObject Prefab(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject found)) return found;
			building++;
			GameObject go = prefabMakers.TryGetValue(path, out Func<GameObject> make) ? make() : new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			building--;
			foreach (GameObject o in Tree(go)) { o.isPrefab = true; objects.Remove(o); }
			return prefabs[path] = go;
		}

		/// <summary>Unloads the current scene (but what DontDestroyOnLoad keeps), builds the named one, then wakes it.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.persistent).ToArray()) DestroyTree(go);
			SceneName = name;
			building++;
			try { Scenes[name](); }
			finally { building--; }
			foreach (GameObject go in objects.ToArray()) AwakeObject(go);
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToArray())
				foreach (GameObject o in Tree(c.gameObject)) yield return o;
		}

		static bool Live(GameObject go) { return !go.destroyed && !go.isPrefab && building == 0; }

		static void AwakeObject(GameObject go)
		{
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) Wake(b);
		}

		// Awake on first activation, then OnEnable while enabled.
		internal static void Wake(MonoBehaviour b)
		{
			if (!Live(b.go) || !b.go.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.live && !b.destroyed && b.go.activeInHierarchy) { b.live = true; Call(b, "OnEnable"); }
		}

		static void Disable(MonoBehaviour b)
		{
			if (b.live) { b.live = false; Call(b, "OnDisable"); }
		}

		internal static void ActiveChanged(GameObject root, bool nowActive)
		{
			if (!Live(root)) return;
			foreach (GameObject go in Tree(root))
			{
				if (go != root && !go.activeSelf) continue;
				if (nowActive) AwakeObject(go);
				else
					foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
					{
						Disable(b);
						routines.RemoveAll(r => r.owner == b);
					}
			}
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (!b.awoken || !Live(b.go) || !b.go.activeInHierarchy) return;
			if (b.enabled) Wake(b); else Disable(b);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m != null) Call(b, m, null);
		}

		internal static void Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(target, args);
				// A Start written as a coroutine runs as one.
				if (r is IEnumerator it && target is MonoBehaviour b) StartRoutine(b, it);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		/// <summary>Runs a host-raised call into the scripts, printing what it throws.</summary>
		public static void Run(Action action)
		{
			try { action(); }
			catch (Exception e) { Report(e); }
		}

		static void Report(Exception e)
		{
			ExceptionCount++;
			Output(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new InvokeCall { owner = owner, method = method, due = Time.now + time, rate = rate });
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator it)
		{
			var r = new Routine { owner = owner, it = it };
			if (Step(r)) routines.Add(r);
		}

		// Runs the coroutine to its next yield; false once it has ended.
		static bool Step(Routine r)
		{
			try
			{
				if (!r.it.MoveNext()) return false;
			}
			catch (Exception e) { Report(e); return false; }
			r.frame = Time.frameCount;
			r.due = r.it.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
			return true;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj) destroyQueue.Add(obj);
		}

		static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			foreach (GameObject o in Tree(go))
			{
				foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>()) Disable(b);
				foreach (Component c in o.components) c.destroyed = true;
				o.destroyed = true;
				objects.Remove(o);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			invokes.RemoveAll(i => i.owner.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.ToArray().Where(go => go.activeInHierarchy && Live(go)).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, method);
		}

		/// <summary>Runs one frame of 1/60 s.</summary>
		public static void Frame()
		{
			Time.frameDelta = 1f / 60f;
			Time.frameCount++;
			Time.now += Time.frameDelta * Time.scale;
			Time.realNow += Time.frameDelta;
			foreach (MonoBehaviour b in Behaviours())
				if (b.awoken && !b.started && b.enabled && !b.destroyed && b.go.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6)
			{
				Time.fixedNow += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				try { Each("FixedUpdate"); }
				finally { Time.inFixedStep = false; }
			}
			Each("Update");
			foreach (InvokeCall i in invokes.ToArray())
			{
				if (i.due > Time.now + 1e-6 || !invokes.Contains(i)) continue;
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				MethodInfo m = FindMethod(i.owner.GetType(), i.method);
				if (m != null) Call(i.owner, m, null);
			}
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r) || r.frame >= Time.frameCount || r.due > Time.now + 1e-6) continue;
				if (!Step(r)) routines.Remove(r);
			}
			Each("LateUpdate");
			Each("OnGUI");
			Input.click = null;
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject go) DestroyTree(go);
				else if (o is Component c && !c.destroyed)
				{
					if (c is MonoBehaviour b) { Disable(b); invokes.RemoveAll(i => i.owner == b); routines.RemoveAll(r => r.owner == b); }
					c.destroyed = true;
					c.go.components.Remove(c);
				}
			}
			destroyQueue.Clear();
			if (Application.levelToLoad != null)
			{
				string name = Application.levelToLoad;
				Application.levelToLoad = null;
				LoadScene(name);
			}
		}

		/// <summary>Runs frames for that many seconds of the 60-per-second clock.</summary>
		public static void Wait(float seconds)
		{
			for (int n = (int)Math.Round(seconds * 60f); n > 0 && !QuitRequested; n--) Frame();
		}

		/// <summary>An object by name or path, active ones first, then inactive ones.</summary>
		public static GameObject FindAny(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go) return go;
			string[] parts = name.Split('/');
			return Objects.FirstOrDefault(o => o.HasPath(parts));
		}

		/// <summary>A touch reaches only an active object whose collider is enabled.</summary>
		public static bool Touchable(GameObject go)
		{
			Collider c = go ? go.GetComponent<Collider>() : null;
			return go && go.activeInHierarchy && c && c.enabled;
		}

		public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
		public static void Tilt(Vector3 acceleration) { Input.tilt = acceleration; }
		/// <summary>A GUI click at (x, y) from the top left, answered by GUI.Button in the next frame.</summary>
		public static void Click(float x, float y) { Input.click = new Vector2(x, y); }

		/// <summary>
		/// Stands for the physics engine: a and b touched. "OnTriggerEnter" and "OnTriggerExit"
		/// give each the other's collider; "OnCollisionEnter" gives each a Collision with one
		/// contact at the other's position, normal up.
		/// </summary>
		public static void Contact(GameObject a, GameObject b, string message)
		{
			Deliver(a, b, message);
			Deliver(b, a, message);
		}

		static void Deliver(GameObject to, GameObject other, string message)
		{
			object arg = message == "OnCollisionEnter"
				? new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = other.transform.position, normal = Vector3.up } } }
				: (object)other.GetComponent<Collider>();
			foreach (MonoBehaviour b in to.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = FindMethod(b.GetType(), message);
				if (m != null && !b.destroyed) Call(b, m, new[] { arg });
			}
		}

		/// <summary>Instantiate: copies the whole hierarchy, points references inside it at the copies, then wakes the copy.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			building++;
			GameObject copy;
			try { copy = CopyTree(src, null, map); }
			finally { building--; }
			copy.name = src.name + "(Clone)";
			copy.transform.position = position ?? src.transform.position;
			copy.transform.rotation = rotation ?? src.transform.rotation;
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform)) Remap(c, map);
			if (building == 0) foreach (GameObject go in Tree(copy)) AwakeObject(go);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, selfActive = src.selfActive };
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var d = (Component)c.CloneMembers();
				if (d is MonoBehaviour b) b.awoken = b.started = b.live = false;
				if (d is Renderer r) r.ownMaterial = false;
				go.Attach(d);
				map[c] = d;
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		// Fields that led inside the original hierarchy now lead to the copies.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object to)) f.SetValue(c, to);
					else if (v is Array a && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						var na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++)
							if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object te)) na.SetValue(te, i);
						f.SetValue(c, na);
					}
				}
		}
	}
}
