// Stand-in for the game engine's scripting API (UnityEngine, old style): only the members the
// scripts call, and Host, which does the engine's part (frames, Start/Update, coroutines).
// No physics, rendering or sound output: the host delivers triggers, visibility and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !Gone(o);
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Gone(a) && Gone(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		// A destroyed object stops running, with its components and children.
		public static void Destroy(Object o) {
			// Destruction takes effect at once here, so the object leaves Live and fails its bool
			// test within the same frame; Unity's Destroy waits until the end of the current
			// frame.
			o.destroyed = true;
			if (o is Component c)
				c.gameObject.components.Remove(c);
			if (o is GameObject g) {
				foreach (var k in g.components)
					k.destroyed = true;
				foreach (var t in g.transform.children)
					Destroy(t.gameObject);
			}
		}
	}

	public class GameObject : Object {
		public string name;
		// The object's own flag, as in the old API: a parent's flag does not count.
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public GameObject(string name = "") {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.all.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			// No Awake or OnEnable is ever called in this stub, while Unity calls Awake as the
			// component is added; Start waits for the next Host.Step.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public Component GetComponent(Type t) => components.Find(t.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Renderer renderer => GetComponent<Renderer>();
		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (var t in transform.children)
				t.gameObject.SetActiveRecursively(state);
		}
		// Calls the named method, private too, on each behaviour; an inactive object gets nothing.
		public void SendMessage(string methodName, object value) {
			// A method that no behaviour has is skipped silently, where Unity's SendMessage by
			// default reports an error.
			if (active && !destroyed)
				foreach (var b in components.ToArray())
					(b as MonoBehaviour)?.Call(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		bool started;
		internal void Call(string name, params object[] args) =>
			GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		internal void Begin() {
			if (!started) {
				started = true;
				Call("Start");
			}
		}
		/// <summary>
		/// This returns nothing, unlike Unity, which returns a Coroutine; the routine runs to its
		/// first yield at once, as in Unity.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Host.Resume(new Host.Routine { owner = this, it = routine });
		public void StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	// The engine's part: the example and the tests build objects, then step frames.
	public static class Host {
		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public float until; }
		internal static List<GameObject> all = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static float now;

		public static void Reset() {
			all.Clear();
			routines.Clear();
			now = 0;
			Input.buttons.Clear();
			Input.axes.Clear();
		}

		// One frame: Start for new behaviours, Update for all on active objects, then coroutines.
		public static void Step(float seconds) {
			Time.deltaTime = seconds;
			now += seconds;
			foreach (var b in Live())
				b.Begin();
			foreach (var b in Live()) {
				b.Begin();
				b.Call("Update");
			}
			foreach (var r in routines.ToArray())
				if (r.until <= now)
					Resume(r);
			Input.buttons.Clear();
		}

		static IEnumerable<MonoBehaviour> Live() {
			foreach (var g in all.ToArray())
				foreach (var c in g.components.ToArray())
					if (g.active && !c.destroyed && c is MonoBehaviour b)
						yield return b;
		}

		internal static void Resume(Routine r) {
			if (r.owner.destroyed || !r.it.MoveNext()) {
				routines.Remove(r);
				return;
			}
			// Any yielded value other than WaitForSeconds counts as no wait. Because Step resumes
			// routines after Update, one started in Update that yields null is resumed again in
			// that same frame; Unity resumes it in the next frame.
			r.until = now + ((r.it.Current as WaitForSeconds)?.seconds ?? 0);
			if (!routines.Contains(r))
				routines.Add(r);
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Vector3 localPosition { get; set; }
		// The parent's position plus localPosition; a parent's rotation and scale are not applied.
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position, worldUp);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public float this[int i] {
			get => i == 0 ? x : i == 1 ? y : z;
			set {
				if (i == 0) x = value;
				else if (i == 1) y = value;
				else z = value;
			}
		}
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		// Degrees between the two directions.
		public static float Angle(Vector3 from, Vector3 to) =>
			(float)(Math.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1, 1)) * 180 / Math.PI);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			axis = axis.normalized;
			double half = angle * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}
		// Heading then pitch, so the up vector stays the world's up.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			forward = forward.normalized;
			double yaw = Math.Atan2(forward.x, forward.z) * 180 / Math.PI;
			double pitch = -Math.Asin(forward.y) * 180 / Math.PI;
			return AngleAxis((float)yaw, upwards) * AngleAxis((float)pitch, new Vector3(1, 0, 0));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var u = new Vector3(q.x, q.y, q.z);
			var t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color blue => new Color(0, 0, 1);
		public static Color red => new Color(1, 0, 0);
		public static Color yellow => new Color(1, 0.92156863f, 0.015686275f);
		public static Color Lerp(Color from, Color to, float t) {
			t = Mathf.Clamp(t, 0, 1);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
		public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Vector3 point, normal;
	}

	// A box collider, centre and size around its object's position.
	public class Collider : Component {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		// Where the ray first enters the box within maxDistance; a ray from inside finds nothing.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default(RaycastHit);
			// The box stays axis-aligned and unscaled whatever the object's rotation and scale,
			// unlike Unity's BoxCollider.
			Vector3 c = transform.position + center, normal = default(Vector3);
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i] - c[i], d = ray.direction[i], h = size[i] / 2;
				if (Math.Abs(d) < 1e-7f) {
					if (Math.Abs(o) > h)
						return false;
					continue;
				}
				float t1 = (-h - o) / d, t2 = (h - o) / d;
				if (t1 > t2)
					(t1, t2) = (t2, t1);
				if (t1 > near) {
					near = t1;
					normal = default(Vector3);
					normal[i] = -Math.Sign(d);
				}
				far = Math.Min(far, t2);
				if (near > far)
					return false;
			}
			if (near <= 0)
				return false;
			hitInfo.point = ray.origin + ray.direction * near;
			hitInfo.normal = normal;
			return true;
		}
	}

	public class Light : Component {
		public float intensity = 1;
	}

	public class Camera : Component {
		public Color backgroundColor;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop; in Unity it turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		// No sound output here.
		public void PlayOneShot(AudioClip clip, float volumeScale) {
		}
	}

	public class ParticleEmitter : Component {
		public Vector3 worldVelocity;
		public bool emit = true;
	}

	public class Material {
		public Color color = new Color(1, 1, 1);
		// Only the main colour is kept; nothing is drawn.
		public void SetColor(string propertyName, Color value) {
			if (propertyName == "_Color")
				color = value;
		}
	}

	public class Renderer : Component {
		// Set by the host, which knows what is on screen.
		public bool isVisible;
		public Material material = new Material();
	}

	public static class Time {
		public static float deltaTime;
	}

	// The host sets what is pressed (down for one frame) and the axes.
	public static class Input {
		public static HashSet<string> buttons = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
		/// <summary>
		/// An axis never set reads 0 here; Unity throws an ArgumentException for an axis not set up
		/// in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public static class RenderSettings {
		public static bool fog;
	}

	public static class Screen {
		public static bool showCursor = true;
	}

	public static class Application {
		public static bool isEditor;
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings {
		public static QualityLevel currentLevel = QualityLevel.Fantastic;
	}

	// Editor drawing; nothing is drawn here.
	public static class Gizmos {
		public static Color color;
		public static void DrawRay(Vector3 from, Vector3 direction) {
		}
	}
}
