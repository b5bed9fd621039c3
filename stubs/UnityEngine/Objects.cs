// Stand-in for the Unity engine (not rebuilt): objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string own_name = string.Empty;
		internal bool destroyed;

		public virtual string name { get => own_name; set => own_name = value; }

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		/// <summary>A destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object b ? this == b : (o == null && destroyed);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o) { Player.Destroy(o); }
		public static void DontDestroyOnLoad(Object o) {
			Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
			while (t.parent != null) { t = t.parent; }
			t.gameObject.kept = true;
		}
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Player.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// This only sets the flag. No OnEnable or OnDisable is sent, and the Awake of a behaviour
		/// activated here waits for the next Player step, whereas Unity calls it at once.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component {
			T c = Activator.CreateInstance<T>();
			Attach(c);
			Player.Added(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() {
			var found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}
		static void Collect<T>(Transform t, List<T> found) {
			if (!t.gameObject.activeInHierarchy) { return; }
			found.AddRange(t.gameObject.components.OfType<T>());
			foreach (Transform c in t.children) { Collect(c, found); }
		}

		/// <summary>Calls the named method, private too, on every behaviour of this object that has it.</summary>
		public void SendMessage(string method, SendMessageOptions options) {
			// The object's own active state is not checked, whereas Unity sends no message to an
			// inactive object.
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToArray()) {
				received |= Player.Call(b, method);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Player.Report($"SendMessage {method} has no receiver on {name}");
			}
		}

		/// <summary>
		/// A name holding '/' is matched whole here, not read as a hierarchy path as Unity does.
		/// </summary>
		public static GameObject Find(string name) => Player.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// With worldPositionStays only the world position is kept; Unity also keeps the world
		/// rotation and scale.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			if (worldPositionStays) { position = world; }
		}

		public Vector3 localEulerAngles {
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 lossyScale => parent == null ? localScale : Mul(parent.lossyScale, localScale);
		public Vector3 position {
			get => parent == null ? localPosition : parent.ToWorld(localPosition);
			set => localPosition = parent == null ? value : parent.ToLocal(value);
		}

		/// <summary>Turns the object in its own space.</summary>
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		/// <summary>Moves the object along its own axes.</summary>
		public void Translate(Vector3 v) { position = position + rotation * v; }

		internal Vector3 ToWorld(Vector3 p) {
			Vector3 q = localPosition + localRotation * Mul(localScale, p);
			return parent == null ? q : parent.ToWorld(q);
		}
		internal Vector3 ToLocal(Vector3 p) {
			if (parent != null) { p = parent.ToLocal(p); }
			Vector3 l = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(l.x, localScale.x), Div(l.y, localScale.y), Div(l.z, localScale.z));
		}
		static float Div(float a, float b) => b == 0f ? 0f : a / b;
		internal static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>
		/// Nothing checks that the object is active, whereas Unity refuses to start a coroutine on
		/// an inactive object and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(string method) {
			MethodInfo m = Player.Find(GetType(), method);
			return Player.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), method);
		}
		public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine, null);
		/// <summary>Stops the coroutines of this behaviour that were started with that name.</summary>
		public void StopCoroutine(string method) { Player.StopCoroutines(this, method); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal object wait;
		internal int wait_frame;
		internal double wait_until;
		internal bool done;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		/// <summary>Waits this much scaled game time.</summary>
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}

namespace UnityEngine.UI {
	/// <summary>Placeholder: the scripts import this namespace but use none of its types.</summary>
	public class Text : UnityEngine.Behaviour { }
}
