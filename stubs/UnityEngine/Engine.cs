// Stands in for the Unity player loop: Stubs.Engine is the driver the host and the tests call.
//
// How the host builds and runs a scene:
//  - `new GameObject(name)` is an active scene root. Build a part inactive first: SetActive(false) on its root,
//    nest children (`transform.parent = ...` or SetParent), AddComponent, set the scripts' fields, then SetActive(true):
//    Awake and OnEnable run then, for every component of every object now active in the hierarchy (Awake at most once).
//  - UI objects: `new GameObject(name, typeof(RectTransform))`, or AddComponent<RectTransform>() on a fresh object:
//    either way the object's Transform is replaced by a RectTransform (children and local values kept).
//  - Prefabs: create the root, RegisterResource(path, root) at once (it leaves the scene and never wakes nor updates),
//    then nest children (parent first, components after) and add components. Resources.Load(path) returns it and
//    Instantiate clones it into the scene. Button listeners meant to follow clones: AddListener(script.Method) (method groups
//    whose target is inside the prefab are re-bound to the clone's counterpart).
//  - Frame() runs one frame: Start (once) for the scripts not started yet, Update, coroutines and Invokes, LateUpdate,
//    trigger contacts, then the Destroy calls of the frame take effect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Stubs
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		public static event Action Resetting;
		public static bool QuitRequested;
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		internal static string prefsPath;
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();

		class Invocation { public MonoBehaviour owner; public string name; public float time; public int frame; }

		public static void Reset()
		{
			foreach (GameObject go in roots.Concat(registry.Values.OfType<GameObject>()).ToList())
			{
				MarkDestroyed(go);
			}
			roots.Clear();
			registry.Clear();
			toDestroy.Clear();
			coroutines.Clear();
			invokes.Clear();
			contacts.Clear();
			keysUp.Clear();
			keysNext.Clear();
			prefs.Clear();
			prefsPath = null;
			QuitRequested = false;
			Time.Reset();
			Resetting?.Invoke();
		}

		public static void UsePrefsFile(string path)
		{
			prefsPath = path;
			prefs.Clear();
			if (!File.Exists(path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t', 3);
				if (p.Length < 3)
				{
					continue;
				}
				prefs[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
					: p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
			}
		}

		internal static void SavePrefs()
		{
			if (prefsPath == null)
			{
				return;
			}
			// PlayerPrefs are kept in a tab-separated text file, one key, type and value per line.
			// The file is written only when a prefs file was given; Unity keeps them in the
			// platform's own store.
			File.WriteAllLines(prefsPath, prefs.Select(kv => kv.Key + "\t"
				+ (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
				+ Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}

		public static void Frame()
		{
			Time.Step(FrameTime);
			keysUp.Clear();
			keysUp.UnionWith(keysNext);
			keysNext.Clear();

			List<Behaviour> list = All<Behaviour>(true);
			foreach (Behaviour b in list)
			{
				if (Live(b) && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (Behaviour b in list)
			{
				if (Live(b) && b.started)
				{
					Call(b, "Update");
				}
			}
			StepCoroutines();
			StepInvokes();
			foreach (Behaviour b in list)
			{
				if (Live(b) && b.started)
				{
					Call(b, "LateUpdate");
				}
			}
			Triggers();
			FlushDestroy();
			keysUp.Clear();
		}

		public static void Advance(float seconds)
		{
			// Every frame is a fixed 1/60 s, unlike Unity's varying frame time, so time moves in
			// whole frames: 0.5 s runs 30 frames, and less than 1/120 s runs none.
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		public static void KeyUp(KeyCode key)
		{
			keysNext.Add(key);
		}

		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour m in All<MonoBehaviour>(true))
			{
				Call(m, "OnApplicationPause", paused);
			}
		}

		public static void ApplicationQuit()
		{
			foreach (MonoBehaviour m in All<MonoBehaviour>(false))
			{
				Call(m, "OnApplicationQuit");
			}
			PlayerPrefs.Save();
		}

		public static GameObject Find(string path)
		{
			string[] names = path.Split('/', 2);
			GameObject root = roots.FirstOrDefault(g => g.name == names[0]);
			if (root == null || names.Length == 1)
			{
				return root;
			}
			Transform t = root.transform.Find(names[1]);
			return t == null ? null : t.gameObject;
		}

		public static List<GameObject> Roots()
		{
			return new List<GameObject>(roots);
		}

		public static void RegisterResource(string path, Object asset)
		{
			registry[path] = asset;
			if (asset is GameObject go)
			{
				go.isAsset = true;
				roots.Remove(go);
			}
		}

		// ---- scene walking and lifecycle ----

		// The scene's components of type T, of the active objects only or of all.
		static List<T> All<T>(bool activeOnly)
		{
			List<T> list = new List<T>();
			void Walk(GameObject go)
			{
				if (go.activeSelf || !activeOnly)
				{
					list.AddRange(go.components.OfType<T>());
					go.transform.children.ForEach(t => Walk(t.gameObject));
				}
			}
			roots.ForEach(Walk);
			return list;
		}

		static bool Live(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				}
				methods[(type, name)] = m;
			}
			return m;
		}

		internal static object Call(Component c, string name, object arg = null)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null)
			{
				return null;
			}
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && arg is IConvertible && ps[0].ParameterType.IsPrimitive)
			{
				arg = Convert.ChangeType(arg, ps[0].ParameterType);    // StartCoroutine("Name", 0) for a float parameter
			}
			object[] args = ps.Length == 0 ? null : new object[] { arg };
			return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Awake / OnEnable / OnDisable after an activation change of go (or of one of its parents).
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToList())
			{
				if (c.destroyed)
				{
					continue;
				}
				if (go.activeInHierarchy)
				{
					if (!c.awoken)
					{
						c.awoken = true;
						Call(c, "Awake");
					}
					if (c is Behaviour b && b.enabled && !c.enableCalled && go.activeInHierarchy)
					{
						c.enableCalled = true;
						Call(c, "OnEnable");
					}
				}
				else if (c.enableCalled)
				{
					c.enableCalled = false;
					Call(c, "OnDisable");
				}
			}
			if (!go.activeInHierarchy)
			{
				coroutines.RemoveAll(co => co.owner.gameObject == (object)go);
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				Refresh(child.gameObject);
			}
		}

		internal static void Destroy(Object obj)
		{
			toDestroy.Add(obj);
		}

		static void FlushDestroy()
		{
			List<Object> list = new List<Object>(toDestroy);
			toDestroy.Clear();
			foreach (Object obj in list.Where(o => !o.destroyed))
			{
				if (obj is GameObject go)
				{
					go.transform.Detach();
					Disable(go);
					MarkDestroyed(go);
				}
				else if (obj is Component c)
				{
					if (c.enableCalled)
					{
						c.enableCalled = false;
						Call(c, "OnDisable");
					}
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
				else
				{
					obj.destroyed = true;
				}
			}
		}

		static void Disable(GameObject go)
		{
			foreach (Component c in go.components.Where(c => c.enableCalled))
			{
				c.enableCalled = false;
				Call(c, "OnDisable");
			}
			go.transform.children.ForEach(t => Disable(t.gameObject));
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			go.transform.children.ForEach(t => MarkDestroyed(t.gameObject));
		}

		// ---- coroutines and Invoke (scaled game time) ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null || !owner.gameObject.activeInHierarchy)
			{
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			coroutines.RemoveAll(co => co.owner == (object)owner && co.name == name);
		}

		static void Resume(Coroutine co)
		{
			if (!co.routine.MoveNext())
			{
				coroutines.Remove(co);
				return;
			}
			co.frame = Time.frameCount + 1;
			// Only WaitForSeconds delays a coroutine for more than one frame. Any other yielded
			// value, a nested coroutine included, resumes on the next frame, whereas Unity waits
			// for a nested coroutine to finish.
			co.time = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (!coroutines.Contains(co) || co.frame > Time.frameCount || co.time > Time.time + 1e-4f)
				{
					continue;
				}
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(co);
					continue;
				}
				Resume(co);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string name, float delay)
		{
			invokes.Add(new Invocation { owner = owner, name = name, time = Time.time + delay, frame = Time.frameCount + 1 });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && i.name == name);
		}

		static void StepInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				if (!invokes.Contains(i) || i.frame > Time.frameCount || i.time > Time.time + 1e-4f)
				{
					continue;
				}
				invokes.Remove(i);
				if (!i.owner.destroyed)
				{
					Call(i.owner, i.name);
				}
			}
		}

		// ---- trigger contacts: world axis-aligned boxes of the colliders ----

		static void Triggers()
		{
			// Only OnTriggerEnter is ever sent, once per new overlap of world axis-aligned boxes.
			// OnTriggerStay and OnTriggerExit never are, unlike Unity's physics.
			List<Collider> all = All<Collider>(true).Where(c => c.enabled).ToList();
			Dictionary<Collider, (Vector3 min, Vector3 max)> boxes = all.ToDictionary(c => c, c => c.WorldBox());
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all.Where(c => c.GetComponent<Rigidbody>() != null))
			{
				foreach (Collider b in all.Where(c => c.gameObject != a.gameObject))
				{
					var (amin, amax) = boxes[a];
					var (bmin, bmax) = boxes[b];
					bool overlap = amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y
						&& amin.z < bmax.z && bmin.z < amax.z;
					if (overlap && !now.Contains((b, a)))
					{
						now.Add((a, b));
					}
				}
			}
			foreach ((Collider a, Collider b) in now.Where(p => !contacts.Contains(p) && !contacts.Contains((p.Item2, p.Item1))).ToList())
			{
				if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
				{
					continue;
				}
				foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					Call(m, "OnTriggerEnter", b);
				}
				foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					Call(m, "OnTriggerEnter", a);
				}
			}
			contacts = now;
		}

		// ---- Instantiate: a clone of the hierarchy, references inside it remapped ----

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneObjects(original, map);
			foreach (KeyValuePair<Object, Object> kv in map.Where(kv => kv.Key is Component).ToList())
			{
				CopyFields(kv.Key, kv.Value, map);
			}
			root.name = original.name + "(Clone)";
			root.transform.Attach(parent);
			Refresh(root);
			return root;
		}

		static GameObject CloneObjects(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false) { layer = src.layer, activeSelf = src.activeSelf };
			map[src] = go;
			foreach (Component c in src.components)
			{
				Component d = c == src.transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is RectTransform && !(d is RectTransform))
				{
					RectTransform rt = new RectTransform();
					go.SetTransform(rt);
					d = rt;
				}
				d.gameObject = go;
				if (d != go.transform)
				{
					go.components.Add(d);
				}
				map[c] = d;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cg = CloneObjects(child.gameObject, map);
				cg.transform.parentT = go.transform;
				go.transform.children.Add(cg.transform);
			}
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// For scripts, only public fields are copied; UnityEngine types have all their
					// fields copied. A private [SerializeField] field therefore keeps its default
					// in the clone, whereas Unity's Instantiate copies it.
					if (!f.IsNotSerialized && (f.IsPublic || engine))
					{
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
					}
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o:
					return map.TryGetValue(o, out Object m) ? m : o;
				case UnityEngine.Events.UnityEvent e:
					return e.Remapped(map);
				case Array a:
					Array copy = (Array)a.Clone();
					for (int i = 0; i < a.Length; i++)
					{
						copy.SetValue(CopyValue(a.GetValue(i), map), i);
					}
					return copy;
				case IList list when v.GetType().IsGenericType:
					IList l = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in list)
					{
						l.Add(CopyValue(x, map));
					}
					return l;
				default:
					return v;
			}
		}
	}
}
