// A plain stand-in for the Unity engine: the frame loop and life cycle, scene loading, and the
// hooks the host program uses (scene builders, frames, the log of what is played or opened).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public string method; public double next; public float rate; }

		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool building;
		static object pendingScene;
		internal static int frame;

		/// <summary>The game time of one frame before timeScale.</summary>
		public static float frameTime = 1f / 60f;
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		public static bool quit;
		/// <summary>Lines about what the player would see or hear: sounds, addresses, errors.</summary>
		public static event Action<string> Log;
		/// <summary>Called with the animator and the name of each state it enters.</summary>
		public static event Action<Animator, string> StateEntered;

		internal static void Say(string line) { if (Log != null) Log(line); }
		internal static void Entered(Animator a, string state) { if (StateEntered != null) StateEntered(a, state); }

		/// <summary>Adds a scene in build order; the builder makes its objects.</summary>
		public static void AddScene(string name, Action builder)
		{
			sceneNames.Add(name);
			builders[name] = builder;
		}

		/// <summary>Forgets everything: scenes, objects, time and events (for tests).</summary>
		public static void Reset()
		{
			ClearObjects();
			sceneNames.Clear(); builders.Clear();
			Log = null; StateEntered = null;
			pendingScene = null; quit = false; frame = 0; loadedLevel = -1; loadedLevelName = "";
			Time.now = 0; Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f; AudioListener.volume = 1f;
			Input.touches = new Touch[0];
		}

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed && !o.prefab); } }

		/// <summary>Marks an object as a prefab: it is copied by Instantiate and is not live itself.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.prefab = true;
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(Component c)
		{
			if (!building && !c.gameObject.prefab && c.gameObject.activeInHierarchy && c is MonoBehaviour m)
				Wake(m);
		}

		internal static void RequestLoad(object scene) { pendingScene = scene; }

		/// <summary>Loads a scene now: the old objects go, the builder runs, then every Awake and OnEnable.</summary>
		public static void LoadNow(object scene)
		{
			int index = scene is int i ? i : sceneNames.IndexOf((string)scene);
			if (index < 0 || index >= sceneNames.Count)
			{
				Say("no scene " + scene + " to load");
				return;
			}
			ClearObjects();
			loadedLevel = index;
			loadedLevelName = sceneNames[index];
			building = true;
			try { builders[loadedLevelName](); }
			finally { building = false; }
			Say("scene " + loadedLevelName);
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null && !go.prefab && go.activeInHierarchy) Activate(go);
		}

		static void ClearObjects()
		{
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null) Kill(go);
			objects.Clear();
			doomed.Clear();
		}

		/// <summary>Runs Awake (once) and OnEnable for the scripts under an object that just became active.</summary>
		internal static void Activate(GameObject go)
		{
			if (building || go.prefab || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour m && !m.destroyed) Wake(m);
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.active) Activate(child.gameObject);
		}

		static void Wake(MonoBehaviour m)
		{
			if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Switch(m, true);
		}

		/// <summary>Calls OnEnable or OnDisable when the script's state really changes.</summary>
		internal static void Switch(MonoBehaviour m, bool on)
		{
			if (m.on == on) return;
			m.on = on;
			Call(m, on ? "OnEnable" : "OnDisable");
		}

		internal static void Deactivated(GameObject go)
		{
			if (building || go.prefab) return;
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour m) { m.coroutines.Clear(); Switch(m, false); }
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.active) Deactivated(child.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy && !go.prefab) Deactivated(go);
				foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour m) Switch(m, false);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		/// <summary>One frame: Start, then the frame's time, Update, the engine's parts, coroutines and invokes, then destroys and loading.</summary>
		public static void Step()
		{
			frame++;
			List<Component> all = objects.Where(o => !o.destroyed && !o.prefab).SelectMany(o => o.components).ToList();
			foreach (Component c in all)
				if (c is MonoBehaviour m && !m.started && m.live) { m.started = true; Call(m, "Start"); }
			Time.deltaTime = frameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (Component c in all)
				if (c is MonoBehaviour m && m.started && m.live) Call(m, "Update");
			foreach (Component c in all)
				if (c.live) c.Tick();
			Physics.Triggers();
			foreach (Component c in all)
				if (c is MonoBehaviour m && !m.destroyed && !m.gameObject.destroyed) RunTimers(m);
			foreach (var d in doomed.ToList())
				if (d.Value <= Time.now + 1e-6) { doomed.Remove(d); Kill(d.Key); }
			objects.RemoveAll(o => o.destroyed);
			if (pendingScene != null)
			{
				object scene = pendingScene;
				pendingScene = null;
				LoadNow(scene);
			}
		}

		/// <summary>Runs the frames of that many seconds at frameTime each, whatever the time scale.</summary>
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / frameTime); n > 0 && !quit; n--) Step();
		}

		static void RunTimers(MonoBehaviour m)
		{
			foreach (Coroutine c in m.coroutines.ToList())
				if (m.coroutines.Contains(c) && c.frame != frame && Time.now + 1e-6 >= c.wakeTime)
					Advance(m, c);
			foreach (Invocation inv in m.invokes.ToList())
			{
				if (!m.invokes.Contains(inv) || Time.now + 1e-6 < inv.next) continue;
				if (inv.rate > 0f) inv.next += inv.rate; else m.invokes.Remove(inv);
				Call(m, inv.method);
			}
		}

		internal static void Advance(MonoBehaviour m, Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Error(m, e); more = false; }
			if (!more) { m.coroutines.Remove(c); return; }
			c.frame = frame;
			c.wakeTime = c.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
		}

		internal static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);
			return methods[key] = found;
		}

		/// <summary>Calls a script's method by name, as Unity's messages do; an exception is logged, not thrown.</summary>
		public static void Call(MonoBehaviour m, string name, params object[] args)
		{
			MethodInfo mi = Find(m.GetType(), name, args.Length);
			if (mi == null) return;
			try { mi.Invoke(m, args); }
			catch (TargetInvocationException e) { Error(m, e.InnerException); }
		}

		/// <summary>Sends a message to every script on the object.</summary>
		internal static void Send(GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour m && !m.destroyed) Call(m, name, args);
		}

		static void Error(MonoBehaviour m, Exception e)
		{
			Say("error in " + m.GetType().Name + ": " + e.GetType().Name + ": " + e.Message);
		}
	}
}
