// Stand-in for the Unity 4 engine (UnityEngine): only the types and members that the game's scripts
// call, with the engine's meaning, and a plain frame loop in place of the engine's player. No physics,
// no rendering, no input beyond a settable tilt reading. World.Clear and World.Frame are its own,
// not Unity's: the example and the tests use them to empty the scene and run one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }
		public void Normalize() { this = normalized; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return Dot(d, d) < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		/// <summary>Turns a toward b by the share t of the angle between them, lerping the length.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float la = a.magnitude, lb = b.magnitude;
			if (la < 1E-05f || lb < 1E-05f) return Lerp(a, b, t);
			Vector3 na = a / la, nb = b / lb;
			float angle = (float)Math.Acos(Mathf.Clamp(Dot(na, nb), -1, 1));
			if (angle < 1E-05f) return Lerp(a, b, t);
			Vector3 axis = Cross(na, nb);
			if (axis.magnitude < 1E-05f) axis = Cross(na, Math.Abs(na.x) < 0.9f ? right : up);
			return Quaternion.AngleAxis(angle * t * Mathf.Rad2Deg, axis) * na * (la + (lb - la) * t);
		}
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			float h = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}
		/// <summary>Rotates about Z, then X, then Y.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 r = this * Vector3.right, u = this * Vector3.up, f = this * Vector3.forward;
				float sx = Mathf.Clamp(-f.y, -1, 1);
				float ex = (float)Math.Asin(sx), ey, ez;
				if (Math.Abs(sx) < 0.99999f)
				{
					ey = (float)Math.Atan2(f.x, f.z);
					ez = (float)Math.Atan2(r.y, u.y);
				}
				else
				{
					ey = (float)Math.Atan2(-r.z, r.x);
					ez = 0;
				}
				return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360), Mathf.Repeat(ey * Mathf.Rad2Deg, 360), Mathf.Repeat(ez * Mathf.Rad2Deg, 360));
			}
		}
		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
		/// <summary>A zero forward gives identity.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross(upwards, f).normalized;
			if (r == Vector3.zero) r = Vector3.Cross(Math.Abs(f.y) < 0.9f ? Vector3.up : Vector3.forward, f).normalized;
			Vector3 u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z;
			Quaternion q;
			if (trace > 0)
			{
				float s = (float)Math.Sqrt(trace + 1) * 2;
				q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			else if (r.x > u.y && r.x > f.z)
			{
				float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				q = new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			else if (u.y > f.z)
			{
				float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				q = new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
				q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
			}
			return q.Normalized();
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f)
			{
				float th = (float)Math.Acos(dot), s = (float)Math.Sin(th);
				wa = (float)Math.Sin(wa * th) / s;
				wb = (float)Math.Sin(t * th) / s;
			}
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb).Normalized();
		}
		Quaternion Normalized()
		{
			float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return new Quaternion(x / m, y / m, z / m, w / m);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
		public static float DeltaAngle(float current, float target)
		{
			float d = Repeat(target - current, 360);
			return d > 180 ? d - 360 : d;
		}
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
		public static float MoveTowardsAngle(float current, float target, float maxDelta)
		{
			float d = DeltaAngle(current, target);
			if (-maxDelta < d && d < maxDelta) return target;
			return MoveTowards(current, current + d, maxDelta);
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>The top is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard output, whereas Unity writes to its log and, in the editor, to the
		/// Console window.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Input
	{
		/// <summary>The device's tilt; settable here, as no device is read.</summary>
		public static Vector3 acceleration { get; set; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	/// <summary>
	/// This struct has no members, unlike Unity's LayerMask, which holds the layer bits as value
	/// and converts between layer names and numbers.
	/// </summary>
	public struct LayerMask
	{
	}

	/// <summary>
	/// Only size is kept here; Unity's Bounds also has a center, extents, min and max, and tests
	/// for containment and intersection.
	/// </summary>
	public struct Bounds
	{
		public Vector3 size;
		public Bounds(Vector3 size) { this.size = size; }
	}

	[Flags]
	public enum RigidbodyConstraints { FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	/// <summary>
	/// The min and max are dropped in this stub, while Unity stores them and shows the field as a
	/// slider in the Inspector.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>Copies a GameObject, or a component's GameObject, with its children and components.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			World.copying = true;
			GameObject copy = World.Copy(source, null, map);
			World.copying = false;
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object o in map.Values)
				if (o is Component && !(o is Transform)) World.CopyFields(o, map);
			World.Refresh(copy);
			return map[original];
		}

		/// <summary>Removed at the end of the frame, as in the engine.</summary>
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) World.doomed.Add(obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			return all.Length > 0 ? (T)all[0] : null;
		}

		public static Object[] FindObjectsOfType(System.Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in World.Live())
				found.AddRange(g.components.FindAll(c => type.IsInstanceOfType(c)));
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			World.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value)
		{
			active = value;
			World.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.owner = this;
			components.Add(c);
			World.Refresh(this);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T) return c as T;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>This object's and its active children's, depth first.</summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : class
		{
			foreach (Component c in components)
				if (c is T) found.Add(c as T);
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf) child.gameObject.Collect(found);
		}

		/// <summary>Calls the named method, with or without the value, on every behaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = World.FindMethod(c.GetType(), methodName, value == null ? 0 : 1) ?? World.FindMethod(c.GetType(), methodName, 0);
				if (!(c is MonoBehaviour) || m == null) continue;
				received = true;
				World.Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Names are compared whole here, so a name with '/' finds only an object literally called
		/// that, while Unity reads it as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in World.Live())
				if (g.name == name) return g;
			return null;
		}

		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// An undefined tag gives an empty array here, where Unity throws an exception.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return World.Live().FindAll(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
				World.Refresh(gameObject);
			}
		}

		internal Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }
		public Transform root { get { return parent == null ? this : parent.root; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only a direct child with exactly this name matches here, while Unity's FindChild also
		/// takes a path of names joined by slashes that reaches deeper children.
		/// </summary>
		public Transform FindChild(string name) { return children.Find(c => c.name == name); }
		/// <summary>In the transform's own space.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
		public void LookAt(Transform target) { LookAt(target.position); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; World.Refresh(gameObject); }
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waitFor;
		internal int frame, phase;
		internal float resumeAt;
		internal Coroutine waiter;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = this };
			World.coroutines.Add(c);
			World.Step(c);
			return c;
		}

		/// <summary>Calls the parameterless method later; one returning IEnumerator is called but not run.</summary>
		public void Invoke(string methodName, float time)
		{
			World.invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () => {
				if (gameObject.activeInHierarchy) World.Call(this, World.FindMethod(GetType(), methodName, 0), null);
			}));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Bounds bounds
		{
			get
			{
				// Only a BoxCollider gets a size here, its box times the lossy scale with rotation
				// and center ignored, and any other collider gives zero. Unity's bounds is the
				// world-space box around the rotated collider, with a center.
				BoxCollider box = this as BoxCollider;
				return new Bounds(box == null ? Vector3.zero : Vector3.Scale(box.size, transform.lossyScale));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		/// <summary>
		/// Empty body: with no physics in this stub there is nothing to wake, while Unity's call
		/// makes a sleeping body simulate again.
		/// </summary>
		public void WakeUp() { }
	}

	/// <summary>With no camera, visible unless set otherwise.</summary>
	public class Renderer : Component
	{
		public bool isVisible = true;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			// Only logs the clip's name and volume scale, while Unity plays the clip once through
			// this source.
			Debug.Log("AudioSource: play " + (clip == null ? "nothing" : clip.name) + " at " + volumeScale);
		}
	}

	/// <summary>The stand-in's own loop: what the engine's player does each frame.</summary>
	public static class World
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		internal static List<Object> doomed = new List<Object>();
		internal static event Action<float, float> Tweens;
		static int frame, phase;
		internal static bool copying;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Empties the scene and resets the clock.</summary>
		public static void Clear()
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) Remove(g);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			doomed.Clear();
			Time.time = 0;
			Time.timeScale = 1;
		}

		/// <summary>Runs one frame in which deltaSeconds of real time pass.</summary>
		public static void Frame(float deltaSeconds)
		{
			frame++;
			Time.deltaTime = deltaSeconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Resume(c => c.waitFor is WaitForFixedUpdate && c.frame < frame);
			phase++;
			// This loop sends no FixedUpdate, LateUpdate or OnGUI, all of which the engine calls
			// during its frames.
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.live) { b.started = true; Send(b, "Start"); }
			phase++;
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.live) Send(b, "Update");
			Resume(c => c.frame < frame && (c.waitFor == null || c.waitFor is WaitForSeconds && Time.time >= c.resumeAt));
			foreach (KeyValuePair<float, Action> i in invokes.FindAll(i => i.Key <= Time.time))
			{
				invokes.Remove(i);
				i.Value();
			}
			if (Tweens != null) Tweens(Time.deltaTime, deltaSeconds);
			Resume(c => c.waitFor is WaitForEndOfFrame && c.phase < phase);
			foreach (Object o in doomed.ToArray())
			{
				if (o is GameObject) Remove((GameObject)o);
				else if (o is Component && ((Component)o).gameObject != null) Remove((Component)o);
			}
			doomed.Clear();
		}

		internal static List<GameObject> Live() { return objects.FindAll(g => g.activeInHierarchy); }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in Live())
				foreach (Component c in g.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Resume(Predicate<Coroutine> due)
		{
			phase++;
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && !(c.waitFor is Coroutine) && due(c)) Step(c);
		}

		internal static void Step(Coroutine c)
		{
			if (c.done) return;
			if (!c.owner.gameObject.activeInHierarchy) { Finish(c); return; }
			try
			{
				if (!c.routine.MoveNext()) { Finish(c); return; }
			}
			catch (Exception e)
			{
				Debug.Log("Exception: " + e);
				Finish(c);
				return;
			}
			c.frame = frame;
			c.phase = phase;
			c.waitFor = c.routine.Current;
			WaitForSeconds w = c.waitFor as WaitForSeconds;
			if (w != null) c.resumeAt = Time.time + w.seconds;
			Coroutine inner = c.waitFor as Coroutine;
			if (inner != null)
			{
				if (inner.done) { c.waitFor = null; Step(c); }
				else inner.waiter = c;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
			if (c.waiter != null) { c.waiter.waitFor = null; Step(c.waiter); }
		}

		/// <summary>Brings each behaviour under g in line with its object's state: Awake and OnEnable, or OnDisable.</summary>
		internal static void Refresh(GameObject g)
		{
			if (copying) return;
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				bool live = g.activeInHierarchy && b.enabled;
				if (g.activeInHierarchy && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
				if (live == b.live) continue;
				b.live = live;
				Send(b, live ? "OnEnable" : "OnDisable");
				if (!g.activeInHierarchy)
					foreach (Coroutine co in coroutines.FindAll(co => co.owner == b)) { co.done = true; coroutines.Remove(co); }
			}
			foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
		}

		/// <summary>
		/// Destroyed objects and components leave with only OnDisable, sent through Refresh or the
		/// enabled setter. Unity also sends OnDestroy to each behaviour of a destroyed object or
		/// component.
		/// </summary>
		static void Remove(GameObject g)
		{
			g.active = false;
			Refresh(g);
			foreach (Transform t in g.transform.children.ToArray()) Remove(t.gameObject);
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
		}

		static void Remove(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) b.enabled = false;
			c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + parameters;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == parameters) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		static void Send(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m != null) Call(b, m, null);
		}

		/// <summary>An exception in a behaviour is logged and the frame goes on.</summary>
		internal static void Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log("Exception: " + e.InnerException);
			}
		}

		internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.active = source.active;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null)
			{
				copy.transform.parent = parent;
				copy.transform.localPosition = source.transform.localPosition;
				copy.transform.localRotation = source.transform.localRotation;
			}
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.owner = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in source.transform.children) Copy(t.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Copies what the engine serializes: public and [SerializeField] fields; references into the copied tree follow the copy.</summary>
		internal static void CopyFields(Object target, Dictionary<Object, Object> map)
		{
			Object source = null;
			foreach (KeyValuePair<Object, Object> p in map)
				if (ReferenceEquals(p.Value, target)) source = p.Key;
			CopyFields(source, target, map);
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			// Behaviour's enabled flag is a private field that this filter skips, so a disabled
			// behaviour's copy comes out enabled. Unity keeps the flag in the clone.
			for (Type t = source.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
						f.SetValue(target, Clone(f.GetValue(source), map));
		}

		static object Clone(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null) return map.ContainsKey(o) ? map[o] : o;
			Array a = value as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Clone(a.GetValue(i), map), i);
				return n;
			}
			IList l = value as IList;
			if (l != null)
			{
				IList n = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in l) n.Add(Clone(e, map));
				return n;
			}
			if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is string))
			{
				object n = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, n, map);
				return n;
			}
			// Any other value is handed over as is. A dictionary or other class that is not a list
			// and lacks [Serializable] ends up as the same instance in the original and the copy,
			// whereas Unity does not serialize such a field and leaves the copy with its own
			// initial value.
			return value;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
	}
}
