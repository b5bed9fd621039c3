// Stand-in for the Unity engine (not rebuilt): cameras, physics raycasts, input keyboard, saved settings,
// web requests, and the parts that would draw or play, which here hold their state and draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {

	public class Renderer : Component {
		public bool enabled = true;
		Material own;
		/// <summary>The material this renderer shares with others, as the scene hands it in.</summary>
		public Material sharedMaterial;
		/// <summary>The renderer's own copy of its material, made on first use.</summary>
		public Material material {
			get {
				if (own == null && sharedMaterial != null) { own = new Material(sharedMaterial); }
				return own;
			}
			set => own = value;
		}
		/// <summary>A unit box at the object, scaled as the object is.</summary>
		public Bounds bounds {
			// Any mesh or sprite is ignored here, and so is rotation: the box is the object's
			// scale, sign dropped, centred on its position. Unity's bounds enclose the actual mesh
			// or sprite in world space.
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component {
		public string text = string.Empty;
		public int fontSize;
	}

	public class Shader : Object {
		/// <summary>
		/// This stub always returns a new shader with that name, unlike Unity, which returns null
		/// for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object {
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;
		public int renderQueue = 2000;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			name = source.name;
			color = source.color;
			shader = source.shader;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
		}
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>Nothing is drawn here, so the pixels read from the screen stay blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, playOnAwake;
		public float volume = 1f, pitch = 1f;
		public int priority = 128;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody : Component { }

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit {
		public Transform transform { get; internal set; }
	}

	public static class Physics {
		/// <summary>The nearest enabled box of an active object on a layer in the mask; boxes keep to the world axes.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = default;
			float best = maxDistance;
			// Only BoxCollider objects are tested here, unlike Unity, whose raycast can also hit
			// sphere, capsule and mesh colliders.
			foreach (var box in Object.FindObjectsOfType<BoxCollider>()) {
				if (!box.enabled || ((1 << box.gameObject.layer) & layerMask) == 0) { continue; }
				Vector3 s = box.transform.lossyScale;
				Vector3 c = box.transform.position + Transform.Mul(box.center, s);
				Vector3 h = Transform.Mul(box.size, s) * 0.5f;
				float near = 0f, far = best;
				if (Slab(ray.origin.x, ray.direction.x, c.x, Math.Abs(h.x), ref near, ref far)
					&& Slab(ray.origin.y, ray.direction.y, c.y, Math.Abs(h.y), ref near, ref far)
					&& Slab(ray.origin.z, ray.direction.z, c.z, Math.Abs(h.z), ref near, ref far)
					&& (hit.transform == null || near < best)) {
					best = near;
					hit.transform = box.transform;
				}
			}
			return hit.transform != null;
		}

		static bool Slab(float o, float d, float c, float h, ref float near, ref float far) {
			if (h == 0f) { return false; }
			if (Math.Abs(d) < 1e-9f) { return Math.Abs(o - c) <= h; }
			float t1 = (c - h - o) / d, t2 = (c + h - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	/// <summary>An orthographic camera looking along its forward axis.</summary>
	public class Camera : Behaviour {
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float aspect => (float)Screen.width / Screen.height;
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		/// <summary>
		/// The orthographic flag is ignored here, and points are always mapped orthographically,
		/// unlike Unity, which projects with perspective when orthographic is false.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width, (l.y / orthographicSize + 1f) * 0.5f * Screen.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) {
			var l = new Vector3((s.x / Screen.width * 2f - 1f) * orthographicSize * aspect, (s.y / Screen.height * 2f - 1f) * orthographicSize, s.z);
			return transform.position + transform.rotation * l;
		}
		public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0f)), transform.rotation * Vector3.forward);
	}

	/// <summary>The on-screen keyboard; the host types into it through Player.</summary>
	public class TouchScreenKeyboard {
		public string text;
		public bool active { get; set; }
		public bool done { get; internal set; }
		public bool wasCanceled { get; internal set; }
		public static TouchScreenKeyboard Open(string text) => Player.keyboard = new TouchScreenKeyboard { text = text, active = true };
	}

	/// <summary>Saved settings, kept in the file that PLAYERPREFS_FILE names (playerprefs.json in the working folder).</summary>
	public static class PlayerPrefs {
		class Store {
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static Store store = new Store();
		static bool dirty;
		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";

		internal static void Load() {
			store = File.Exists(Path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(Path)) : new Store();
			dirty = false;
		}
		internal static void Save() {
			if (dirty) { File.WriteAllText(Path, JsonSerializer.Serialize(store)); }
			dirty = false;
		}

		public static bool HasKey(string key) => store.ints.ContainsKey(key) || store.strings.ContainsKey(key);
		public static int GetInt(string key) => store.ints.TryGetValue(key, out int v) ? v : 0;
		public static string GetString(string key) => store.strings.TryGetValue(key, out string v) ? v : string.Empty;
		public static void SetInt(string key, int value) {
			store.strings.Remove(key);
			store.ints[key] = value;
			dirty = true;
		}
		public static void SetString(string key, string value) {
			store.ints.Remove(key);
			store.strings[key] = value;
			dirty = true;
		}
	}

	/// <summary>A GET request through HttpClient, through the proxy that http_proxy names.</summary>
	public class WWW {
		volatile bool finished;
		public string text { get; private set; } = string.Empty;
		public string error { get; private set; }
		public bool isDone => finished;

		public WWW(string url) {
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			Task.Run(async () => {
				try {
					var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
					if (handler.UseProxy) { handler.Proxy = new WebProxy(proxy); }
					using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
					text = await client.GetStringAsync(url);
				} catch (Exception e) {
					text = string.Empty;
					error = e.Message;
				}
				finished = true;
			});
		}

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}
}
