// Stand-in for the Unity engine (not rebuilt): the frame loop, scenes, time, input and player
// preferences. The host (play/ and the tests) gives the scene builders and runs the frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<Tuple<string, Action>> scenes = new List<Tuple<string, Action>>();
		public static List<GameObject> roots = new List<GameObject>();
		public static float frameLength = 0.02f;
		internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static bool loading;
		static float fixedTime;

		public static void Load(string name) {
			Application.LoadLevel(name);
			Switch();
		}

		// Runs frames for that span of time, whatever timeScale is.
		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / frameLength); i > 0; i--)
				Frame();
		}

		static void Frame() {
			Time.deltaTime = frameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Phase(null);
			fixedTime += Time.deltaTime;
			while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime - 1e-5f) {
				fixedTime -= Time.fixedDeltaTime;
				Phase("FixedUpdate");
				Step(Time.fixedDeltaTime);
			}
			while (Time.timeScale > 0) {
				var due = invokes.Find(i => i.Item3 <= Time.time);
				if (due == null) break;
				invokes.Remove(due);
				Call(due.Item1, due.Item2);
			}
			Phase("Update");
			Phase("LateUpdate");
			Phase("OnGUI");
			Input.EndFrame();
			if (Application.pending >= 0) Switch();
		}

		// Starts each script before its first frame call, then calls the method, if any.
		static void Phase(string method) {
			foreach (GameObject g in ActiveObjects())
				foreach (Component c in g.components.ToArray()) {
					var m = c as MonoBehaviour;
					if (m == null || !g.activeInHierarchy) continue;
					if (!m.started) {
						m.started = true;
						Call(m, "Start");
					}
					if (method != null) Call(m, method);
				}
		}

		// One physics step: no gravity, no collisions; triggers hear of the colliders they overlap.
		static void Step(float step) {
			var colliders = new List<Collider>();
			foreach (GameObject g in ActiveObjects())
				foreach (Component c in g.components) {
					var body = c as Rigidbody;
					if (body) {
						body.velocity += body.acceleration * step;
						g.transform.position += body.velocity * step;
						body.acceleration = Vector3.zero;
					}
					if (c is Collider) colliders.Add((Collider)c);
				}
			// Only the trigger's object is told, and no Rigidbody is needed. Unity also tells the
			// other object and needs a Rigidbody on one side.
			foreach (Collider trigger in colliders)
				if (trigger.isTrigger)
					foreach (Collider other in colliders)
						if (other != trigger && trigger.bounds.Intersects(other.bounds))
							trigger.gameObject.SendMessage("OnTriggerStay", other);
		}

		static void Switch() {
			roots.Clear();
			invokes.Clear();
			Application.loadedLevel = Application.pending;
			Application.loadedLevelName = scenes[Application.pending].Item1;
			Application.pending = -1;
			loading = true;
			scenes[Application.loadedLevel].Item2();
			loading = false;
			foreach (GameObject g in roots.ToArray())
				Wake(g);
		}

		// Awake, once, for the scripts of an object that is active in the loaded scene.
		internal static void Wake(GameObject g) {
			if (loading || !g.activeInHierarchy || !roots.Contains(g.transform.root.gameObject)) return;
			foreach (Component c in g.components.ToArray()) {
				var m = c as MonoBehaviour;
				if (m == null || m.awoken) continue;
				m.awoken = true;
				Call(m, "Awake");
			}
			foreach (Transform child in g.transform.children.ToArray())
				Wake(child.gameObject);
		}

		internal static List<GameObject> ActiveObjects() {
			var list = new List<GameObject>();
			foreach (GameObject g in roots.ToArray())
				Collect(g, list);
			return list;
		}

		static void Collect(GameObject g, List<GameObject> list) {
			if (!g.activeSelf) return;
			list.Add(g);
			foreach (Transform child in g.transform.children)
				Collect(child.gameObject, list);
		}

		// Calls a method by name, public or not, as the engine does; an exception is logged.
		internal static void Call(Component c, string name, params object[] args) {
			var key = Tuple.Create(c.GetType(), name);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
				methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (method != null) method.Invoke(c, args);
			}
			catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}
	}

	public static class Application {
		public static int targetFrameRate, loadedLevel = -1;
		public static string loadedLevelName, openedURL;
		internal static int pending = -1;

		// The switch happens at the end of the frame.
		public static void LoadLevel(string name) { pending = Engine.scenes.FindIndex(s => s.Item1 == name); }

		public static void LoadLevel(int index) { pending = index; }

		/// <summary>
		/// Opens nothing: it only keeps and prints the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) {
			openedURL = url;
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
	}

	public static class Input {
		static Dictionary<string, float> now = new Dictionary<string, float>(), before = new Dictionary<string, float>();

		public static void Set(string name, float value) { now[name] = value; }

		/// <summary>
		/// An unset name gives 0, and a set value comes back at once. Unity throws for an axis
		/// missing from its input settings and eases keyboard axes in over time.
		/// </summary>
		public static float GetAxis(string name) {
			float value;
			now.TryGetValue(name, out value);
			return value;
		}

		public static bool GetButton(string name) { return GetAxis(name) != 0; }

		public static bool GetButtonDown(string name) {
			float value;
			before.TryGetValue(name, out value);
			return GetButton(name) && value == 0;
		}

		internal static void EndFrame() { before = new Dictionary<string, float>(now); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// These are kept in memory for this run only. Unity keeps them on disk between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) {
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }

		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class QualitySettings {
		public static int level;
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Screen {
		/// <summary>
		/// Both stay 0 unless set. In Unity they give the window size.
		/// </summary>
		public static int width, height;
	}

	public class HideInInspector : Attribute { }
}
