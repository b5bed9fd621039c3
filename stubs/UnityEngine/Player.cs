// Stand-in for the Unity engine (not rebuilt): the player loop, and the one entry the host (the start,
// the tests) uses to load a scene, step frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Player {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> to_destroy = new List<Object>();
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building, in_frame;
		static string scene_to_load;
		static double fixed_time;
		internal static string scene = string.Empty;
		internal static double time, real_time;
		internal static Vector3 mouse;
		internal static bool mouse_down, mouse_up;

		/// <summary>Frames stepped since the last Reset.</summary>
		public static int frame { get; private set; }
		/// <summary>True once the game has called Application.Quit.</summary>
		public static bool quit { get; internal set; }
		/// <summary>Exceptions the scripts threw; Unity logs them and plays on, and so does this loop.</summary>
		public static readonly List<string> errors = new List<string>();
		/// <summary>The keyboard the game opened last.</summary>
		public static TouchScreenKeyboard keyboard { get; internal set; }

		/// <summary>Empties the world and starts the clocks, the input and the saved settings afresh.</summary>
		public static void Reset(int seed) {
			foreach (var g in objects.ToArray()) { DestroyNow(g); }
			behaviours.Clear(); routines.Clear(); to_destroy.Clear(); errors.Clear();
			scene = string.Empty; scene_to_load = null;
			frame = 0; time = real_time = fixed_time = 0;
			quit = false; keyboard = null; mouse_down = mouse_up = false;
			Time.timeScale = 1f;
			Application.targetFrameRate = -1;
			PlayerPrefs.Load();
			Random.InitState(seed);
		}

		/// <summary>Runs one frame: Start, FixedUpdate, mouse events, Update, coroutines, LateUpdate, end of frame.</summary>
		public static void Step() {
			in_frame = true;
			frame++;
			// Every frame advances a fixed 1/targetFrameRate second of real time (1/60 when
			// unset), scaled by timeScale, whereas Unity measures how long the frame took.
			float real_dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			Time.deltaTime = real_dt * Time.timeScale;
			time += Time.deltaTime;
			real_time += real_dt;
			AwakePending();
			foreach (var b in Live()) {
				if (!b.started && b.enabled) {
					b.started = true;
					Call(b, "Start");
				}
			}
			fixed_time += Time.deltaTime;
			while (fixed_time >= 0.02) {
				fixed_time -= 0.02;
				Send("FixedUpdate");
			}
			RaycastHit hit;
			if (mouse_down && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(mouse), out hit, float.PositiveInfinity, ~0)) {
				hit.transform.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			Send("Update");
			Resume(false);
			Send("LateUpdate");
			Resume(true);
			mouse_down = mouse_up = false;
			in_frame = false;
			foreach (var o in to_destroy.ToArray()) { DestroyNow(o); }
			to_destroy.Clear();
			if (scene_to_load != null) {
				string s = scene_to_load;
				scene_to_load = null;
				Load(s);
			}
			// The prefs are saved after every frame, whereas Unity saves them only on Save or on
			// quit.
			PlayerPrefs.Save();
		}

		/// <summary>Steps frames for that many seconds of real time.</summary>
		public static void Run(float seconds) {
			int n = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < n && !quit; i++) { Step(); }
		}

		public static void Press(float x, float y) { mouse = new Vector3(x, y, 0f); mouse_down = true; }
		public static void Move(float x, float y) { mouse = new Vector3(x, y, 0f); }
		public static void Release() { mouse_up = true; }

		/// <summary>Writes into the open keyboard; false when none is open.</summary>
		public static bool Type(string text) {
			if (keyboard == null || !keyboard.active) { return false; }
			keyboard.text = text;
			return true;
		}
		/// <summary>Finishes (done) or cancels the open keyboard; false when none is open.</summary>
		public static bool Close(bool cancel) {
			if (keyboard == null || !keyboard.active) { return false; }
			keyboard.active = false;
			if (cancel) { keyboard.wasCanceled = true; } else { keyboard.done = true; }
			return true;
		}

		internal static void LoadScene(string name) {
			if (in_frame) { scene_to_load = name; } else { Load(name); }
		}

		static void Load(string name) {
			foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) { DestroyNow(g); }
			scene = name;
			building = true;
			try { SceneManager.Loaded(name); } finally { building = false; }
			AwakePending();
		}

		internal static void Added(Component c) {
			if (c is MonoBehaviour b) {
				behaviours.Add(b);
				if (!building) { AwakePending(); }
			}
		}

		static void AwakePending() {
			foreach (var b in behaviours.ToArray()) {
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					Call(b, "Awake");
				}
			}
		}

		static IEnumerable<MonoBehaviour> Live() =>
			behaviours.Where(b => b.awoken && !b.destroyed && b.gameObject.activeInHierarchy).ToArray();

		static void Send(string method) {
			foreach (var b in Live()) {
				if (b.started && b.enabled && !b.destroyed) { Call(b, method); }
			}
		}

		internal static MethodInfo Find(System.Type t, string method) {
			if (!methods.TryGetValue((t, method), out MethodInfo m)) {
				for (System.Type s = t; m == null && s != null && s != typeof(MonoBehaviour); s = s.BaseType) {
					m = s.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				}
				methods[(t, method)] = m;
			}
			return m;
		}

		/// <summary>Calls a message method by name, private too; false when the behaviour has none.</summary>
		internal static bool Call(MonoBehaviour b, string method) {
			MethodInfo m = Find(b.GetType(), method);
			if (m == null) { return false; }
			try {
				object r = m.Invoke(b, null);
				if (r is IEnumerator e) { StartCoroutine(b, e, null); }
			} catch (TargetInvocationException ex) {
				Report(ex.InnerException.ToString());
			}
			return true;
		}

		internal static void Report(string error) {
			errors.Add(error);
			Console.Error.WriteLine(error);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method) {
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			routines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string method) {
			foreach (var c in routines) {
				if (c.owner == owner && c.method == method) { c.done = true; }
			}
		}

		static void Advance(Coroutine c) {
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			} catch (Exception ex) {
				c.done = true;
				Report(ex.ToString());
				return;
			}
			c.wait = c.routine.Current;
			c.wait_frame = frame;
			if (c.wait is WaitForSeconds w) { c.wait_until = time + w.seconds; }
		}

		static void Resume(bool end_of_frame) {
			foreach (var c in routines.ToArray()) {
				// A coroutine whose object is inactive only waits here and goes on once the object
				// is active again; Unity stops it on deactivation.
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { continue; }
				bool ready;
				if (c.wait is WaitForEndOfFrame) {
					ready = end_of_frame;
				} else if (end_of_frame || frame <= c.wait_frame) {
					ready = false;
				} else if (c.wait is WaitForSeconds) {
					ready = time >= c.wait_until - 1e-9;
				} else if (c.wait is WWW www) {
					ready = www.isDone;
				} else if (c.wait is Coroutine other) {
					ready = other.done;
				} else {
					ready = true;
				}
				if (ready) { Advance(c); }
			}
			routines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		internal static void Destroy(Object o) {
			if (in_frame) { to_destroy.Add(o); } else { DestroyNow(o); }
		}

		static void DestroyNow(Object o) {
			if (o is GameObject g) {
				foreach (var c in g.transform.children.ToArray()) { DestroyNow(c.gameObject); }
				g.transform.SetParent(null, false);
				// No OnDisable or OnDestroy reaches the behaviours, unlike Unity, which calls
				// both.
				foreach (var c in g.components) { c.destroyed = true; }
				objects.Remove(g);
				behaviours.RemoveAll(b => b.gameObject == g);
			} else if (o is Component c) {
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour b) { behaviours.Remove(b); }
			}
			o.destroyed = true;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup => (float)Player.real_time;
	}

	public static class Screen {
		/// <summary>
		/// These are fixed values, whereas Unity reports the real screen size.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
	}

	public static class Input {
		public static Vector3 mousePosition => Player.mouse;
		/// <summary>
		/// Only button 0 is fed; any other button always gives false here.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && Player.mouse_down;
		public static bool GetMouseButtonUp(int button) => button == 0 && Player.mouse_up;
	}

	public static class Application {
		/// <summary>Sets the frame step: 1/targetFrameRate seconds, 1/60 when unset.</summary>
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// This prints the address instead of opening it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
		/// <summary>
		/// This saves the prefs and raises quit. Step still runs frames when called, and only Run
		/// stops, whereas Unity ends the player.
		/// </summary>
		public static void Quit() {
			PlayerPrefs.Save();
			Player.quit = true;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager {
		/// <summary>Raised while a scene loads: the host builds that scene's objects here.</summary>
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() => new Scene { name = Player.scene };
		/// <summary>Destroys the objects not kept by DontDestroyOnLoad and loads the scene, at the end of the frame.</summary>
		public static void LoadScene(string name) { Player.LoadScene(name); }
		/// <summary>
		/// This is raised before the new scene's Awake calls, whereas Unity raises sceneLoaded
		/// after them.
		/// </summary>
		internal static void Loaded(string name) { sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single); }
	}
}
