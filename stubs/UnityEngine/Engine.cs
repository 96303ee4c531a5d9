// Stand-in for the game engine's player loop, driven by the host: Step/Run, Post, level loading, printing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static int Pending;
		public static bool QuitRequested;
		public static List<string> Printed = new List<string>();

		internal static List<Transform> roots = new List<Transform>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		internal static bool building, endPhase;
		internal static int frame;
		internal static string loadName;
		internal static AsyncOperation loadOp;
		static List<Action> posts = new List<Action>();
		static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Post(Action a) { lock (posts) posts.Add(a); }
		public static void RegisterLevel(string name, Action build) { levels[name] = build; }
		public static void PressKey(KeyCode key) { keysNext.Add(key); }

		public static void Print(string line) {
			Console.Out.WriteLine(line);
			lock (Printed) Printed.Add(line);
		}

		public static IEnumerable<GameObject> AllObjects() {
			var list = new List<GameObject>();
			foreach (Transform r in roots.ToArray()) list.AddRange(subtree(r.gameObject));
			return list;
		}

		internal static List<GameObject> subtree(GameObject go) {
			var list = new List<GameObject>();
			addTree(go.transform, list);
			return list;
		}
		static void addTree(Transform t, List<GameObject> list) {
			list.Add(t.gameObject);
			foreach (Transform ch in t.children) addTree(ch, list);
		}

		internal static void syncTree(GameObject go) {
			foreach (GameObject g in subtree(go))
				foreach (Component c in g.comps.ToArray())
					if (c is Behaviour b) b.sync();
		}

		internal static MethodInfo method(Type type, string name) {
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return methods[(type, name)] = m;
		}

		// Calls a message by reflection; exceptions are logged.
		internal static object call(object target, string name) {
			MethodInfo m = method(target.GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(target, null); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
		}

		public static void Step(float dt) {
			frame++;
			keysDown = keysNext;
			keysNext = new HashSet<KeyCode>();
			Action[] todo;
			lock (posts) { todo = posts.ToArray(); posts.Clear(); }
			foreach (Action a in todo) {
				try { a(); } catch (Exception ex) { Debug.LogException(ex); }
			}
			// The requested level is built whole at the start of the next Step and its operation
			// is done within that frame; Unity's asynchronous load can take several frames.
			if (loadOp != null) loadLevel();
			Time.unscaledDeltaTime = dt;
			// Not capped here; Unity limits deltaTime to Time.maximumDeltaTime.
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			Behaviour[] bs = behaviours.ToArray();
			foreach (Behaviour b in bs)
				if (b.live && !b.started && !b.dead) {
					b.started = true;
					if (call(b, "Start") is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
				}
			// Only Start and Update are called; Unity's FixedUpdate and LateUpdate never run in
			// this stub.
			foreach (Behaviour b in bs)
				if (b.live && b.started && !b.dead) call(b, "Update");
			runCoroutines(false);
			foreach (Behaviour b in bs)
				if (b is Animator an && an.live && !an.dead) an.tick(dt);
			endPhase = true;
			runCoroutines(true);
			endPhase = false;

			Object[] dq = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in dq) {
				if (o.dead) continue;
				if (o is GameObject go) kill(go, true);
				else if (o is Component c) {
					c.gameObject.comps.Remove(c);
					killComponent(c, true);
				} else o.dead = true;
			}
			behaviours.RemoveAll(b => b.dead);
			coroutines.RemoveAll(c => c.done);
			keysDown.Clear();
		}

		static void runCoroutines(bool end) {
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.ready(end)) c.advance();
		}

		public static void Run(float seconds) {
			const float dt = 1f / 30f;
			for (float t = 0; t < seconds - 0.0001f; t += dt) Step(dt);
		}

		static void loadLevel() {
			AsyncOperation op = loadOp;
			string name = loadName;
			loadOp = null;
			foreach (Transform r in roots.ToArray())
				if (!r.gameObject.keep) kill(r.gameObject, true);
			building = true;
			try { levels[name](); }
			finally { building = false; }
			Behaviour[] bs = behaviours.ToArray();
			foreach (Behaviour b in bs)
				if (!b.dead && !b.awoken && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					call(b, "Awake");
				}
			foreach (Behaviour b in bs) b.sync();
			op.isDone = true;
		}

		internal static AsyncOperation loadLevelAsync(string name) {
			AsyncOperation op = new AsyncOperation();
			if (!levels.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return op;
			}
			loadName = name;
			loadOp = op;
			return op;
		}

		// Destroys a GameObject and its subtree now (OnDisable, then OnDestroy).
		internal static void kill(GameObject go, bool messages) {
			List<GameObject> all = subtree(go);
			Transform t = go.transform;
			(t.parentField != null ? t.parentField.children : roots).Remove(t);
			if (messages) {
				foreach (GameObject g in all)
					foreach (Component c in g.comps)
						if (c is Behaviour b && b.live) { b.live = false; (b as MonoBehaviour)?.StopAllCoroutines(); call(b, "OnDisable"); }
			}
			foreach (GameObject g in all) {
				foreach (Component c in g.comps) killComponent(c, messages);
				g.dead = true;
			}
		}

		static void killComponent(Component c, bool messages) {
			if (c.dead) return;
			if (c is Behaviour b) {
				(b as MonoBehaviour)?.StopAllCoroutines();
				if (messages && b.live) { b.live = false; call(b, "OnDisable"); }
				if (messages && b.awoken) call(b, "OnDestroy");
			}
			c.dead = true;
		}

		public static void Reset() {
			foreach (Transform r in roots.ToArray()) kill(r.gameObject, false);
			roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			lock (posts) posts.Clear();
			lock (Printed) Printed.Clear();
			Pending = 0;
			QuitRequested = false;
			building = false;
			loadOp = null;
			keysNext.Clear();
			keysDown.Clear();
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
			Time.timeScale = 1;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			// the stand-ins' own state
			FB.IsInitialized = FB.IsLoggedIn = false;
			FB.UserId = null;
			Vungle.available = Store.Paid = false;
			GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
			GooglePlayManager.unlocked.Clear();
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		/// <summary>
		/// A plain field that the host sets; Unity reports the device's actual network.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				// Unity gives a per-platform folder; here it is GAME_DATA_DIR or ./savedata,
				// created on each read.
				dir = System.IO.Path.GetFullPath(string.IsNullOrEmpty(dir) ? "./savedata" : dir);
				System.IO.Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>
		/// Only prints; Unity opens the URL in the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("open url: " + url); }
		/// <summary>
		/// Only sets a flag and prints; Unity's Quit ends the player.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; Engine.Print("quit"); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.loadLevelAsync(name); }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception ex) { Console.Error.WriteLine("Exception: " + ex); }
	}

	public static class Screen {
		/// <summary>
		/// Fixed values here; Unity reports the real screen size.
		/// </summary>
		public static int width = 720, height = 1280;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// Never returns max here; Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}
}
