// Stands in for the Unity engine: the scene, its frame loop and physics, time, prefs, resources and logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The host's part: registers scenes by a build method and runs the frames.
	/// </summary>
	public static class Scene {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static bool loading;
		static Dictionary<string, Action> builds = new Dictionary<string, Action>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Add(string name, Action build) => builds[name] = build;

		internal static void Load(string name) {
			foreach (GameObject g in objects) g.gone = true;
			objects.Clear();
			doomed.Clear();
			contacts.Clear();
			loading = true;
			if (builds.TryGetValue(name, out Action build)) build();
			loading = false;
			Activate(null);
		}

		/// <summary>
		/// Awake and OnEnable for the active components under root (all when null) that are new;
		/// OnEnable again for those that are woken already.
		/// </summary>
		internal static void Activate(GameObject root) {
			foreach (GameObject g in objects.ToList()) {
				if (!g.activeInHierarchy || !(root is null || g.transform.IsUnder(root.transform))) continue;
				foreach (MonoBehaviour c in g.components.OfType<MonoBehaviour>().ToList()) {
					if (!c.awoken) {
						c.awoken = true;
						Send(c, "Awake");
						if (c.enabled) Send(c, "OnEnable");
					} else if (!(root is null) && c.enabled) {
						Send(c, "OnEnable");
					}
				}
			}
		}

		/// <summary>
		/// One frame of 0.02 s: Start where due, FixedUpdate and physics unless time stands still,
		/// Update, then destroyed objects are removed.
		/// </summary>
		public static void Frame() {
			foreach (MonoBehaviour c in Live()) {
				if (!c.started) {
					c.started = true;
					Send(c, "Start");
				}
			}
			if (Time.timeScale > 0) {
				foreach (MonoBehaviour c in Live()) Send(c, "FixedUpdate");
				Physics();
			}
			foreach (MonoBehaviour c in Live()) Send(c, "Update");
			Time.time += Time.deltaTime;
			foreach (Object o in doomed.ToList()) {
				if (o is GameObject g) {
					g.transform.Attach(null);
				} else {
					((Component)o).gameObject.components.Remove((Component)o);
				}
				Gone(o);
			}
			doomed.Clear();
			objects.RemoveAll(g => g.gone);
		}

		static IEnumerable<MonoBehaviour> Live() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()
				.Where(c => c.awoken && c.enabled && !c.Gone && c.gameObject.activeInHierarchy);

		static void Gone(Object o) {
			o.gone = true;
			if (o is GameObject g) foreach (Transform ch in g.transform.children) Gone(ch.gameObject);
		}

		/// <summary>
		/// Rigidbodies move by their velocity and fall under gravity until they rest on y = 0.
		/// Triggers are boxes around their objects' positions.
		/// </summary>
		static void Physics() {
			float dt = Time.fixedDeltaTime;
			List<GameObject> live = objects.Where(g => g.activeInHierarchy).ToList();
			foreach (Rigidbody r in live.SelectMany(g => g.components.OfType<Rigidbody>())) {
				if (r.useGravity) r.velocity.y -= 9.81f * dt;
				Vector3 p = r.transform.position + r.velocity * dt;
				if (p.y < 0) {
					p.y = 0;
					r.velocity = Vector3.zero;
				}
				r.transform.position = p;
			}
			List<Collider> cols = live.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++) {
				for (int j = i + 1; j < cols.Count; j++) {
					Collider a = cols[i], b = cols[j];
					if (!(a.isTrigger || b.isTrigger) || Root(a.transform) == Root(b.transform) || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (!contacts.Contains((a, b))) Touch(a, b, "OnTriggerEnter");
					Touch(a, b, "OnTriggerStay");
				}
			}
			foreach ((Collider a, Collider b) in contacts) {
				if (!now.Contains((a, b)) && !a.Gone && !b.Gone) Touch(a, b, "OnTriggerExit");
			}
			contacts = now;
		}

		static Transform Root(Transform t) => t.parent is null ? t : Root(t.parent);

		static bool Overlap(Collider a, Collider b) {
			Vector3 d = a.transform.position - b.transform.position, e = a.Extent() + b.Extent();
			return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
		}

		static void Touch(Collider a, Collider b, string message) {
			foreach (MonoBehaviour c in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(c, message, b);
			foreach (MonoBehaviour c in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(c, message, a);
		}

		/// <summary>
		/// Calls the script's method of that name, private or public, as Unity does; an exception is
		/// logged and the frame goes on.
		/// </summary>
		static void Send(MonoBehaviour c, string message, Collider arg = null) {
			if (!methods.TryGetValue((c.GetType(), message), out MethodInfo m)) {
				m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
					arg is null ? Type.EmptyTypes : new[] { typeof(Collider) }, null);
				methods[(c.GetType(), message)] = m;
			}
			try {
				m?.Invoke(c, arg is null ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException);
			}
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float time;
		public static float deltaTime => 0.02f * timeScale;
		public static float fixedDeltaTime => 0.02f;
		public static float unscaledDeltaTime => 0.02f;
	}

	public static class Application {
		public static string openedURL;

		public static void LoadLevel(string name) => Scene.Load(name);

		/// <summary>
		/// There is no browser here: the address is recorded and logged.
		/// </summary>
		public static void OpenURL(string url) {
			openedURL = url;
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
	}

	public static class Resources {
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>
		/// The host registers a prefab: it leaves the scene and stays until replaced.
		/// </summary>
		public static void Add(string name, GameObject prefab) {
			Scene.objects.RemoveAll(g => g.transform.IsUnder(prefab.transform));
			prefabs[name] = prefab;
		}

		public static Object Load(string name) => prefabs.TryGetValue(name, out GameObject g) ? g : null;
	}

	/// <summary>
	/// Kept in the file that PLAYERPREFS_FILE names, by default playerprefs.txt in the working folder.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> data;
		static string path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

		static Dictionary<string, string> Data {
			get {
				if (data is null) {
					data = new Dictionary<string, string>();
					if (File.Exists(path)) foreach (string[] kv in File.ReadAllLines(path).Select(l => l.Split('\t'))) data[kv[0]] = kv[1];
				}
				return data;
			}
		}

		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static void SetInt(string key, int value) => Data[key] = value.ToString();
		public static void SetFloat(string key, float value) => Data[key] = value.ToString("R", CultureInfo.InvariantCulture);
		public static void Save() => File.WriteAllLines(path, Data.Select(kv => kv.Key + "\t" + kv.Value));
		public static void DeleteAll() => Data.Clear();
	}
}
