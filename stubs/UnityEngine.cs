// Stand-in for the Unity engine: the members the scripts in src/ call, written from those calls, and
// Engine.Frame, which runs one frame as the engine's loop would. No rendering; the only physics is
// rays against axis-aligned boxes and trigger entries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 n => new N.Vector3(x, y, z);
		public static Vector3 zero => default;
		public float sqrMagnitude => n.LengthSquared();
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.n * f);
		public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.n, b.n);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		internal Quaternion(N.Quaternion q) => this.q = q;
		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion a, Vector3 v) => new Vector3(N.Vector3.Transform(v.n, a.q));
	}

	public struct Color { public static Color green, red; }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public class HideInInspector : Attribute { }

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		public static implicit operator bool(Object o) => o is not null && !o.destroyed && (o is not Component c || c.gameObject);

		// Copies the object with its components' field values and its children.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = Engine.copy(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// This marks the object gone at once. Unity destroys it at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject g && Engine.objects.Remove(g))
				foreach (var child in g.transform.children) Destroy(child.gameObject);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// This calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() => (T)Engine.add(this, new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component clone() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine(string methodName) => Engine.startCoroutine(this, (IEnumerator)Engine.call(this, methodName));
		public static void print(object message) => Console.WriteLine(message);
	}

	// A child keeps its offset from its parent; rotation is the object's own.
	public class Transform : Component
	{
		Vector3 offset;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 position
		{
			get => parent == null ? offset : parent.position + offset;
			set => offset = parent == null ? value : value - parent.position;
		}
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 up => rotation * new Vector3(0, 1, 0);
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);

		public void SetParent(Transform newParent)
		{
			var world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		public void LookAt(Transform target)
		{
			var f = N.Vector3.Normalize((target.position - position).n);
			var r = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
			var u = N.Vector3.Cross(f, r);
			rotation = new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var turn = new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.n), angle * MathF.PI / 180));
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	public class Collider : Component { public bool isTrigger; }

	// An axis-aligned box around the object's position.
	public class BoxCollider : Collider
	{
		public Vector3 center, size = new Vector3(1, 1, 1);
		internal N.Vector3 min => (transform.position + center).n - size.n / 2;
		internal N.Vector3 max => (transform.position + center).n + size.n / 2;
	}

	public struct RaycastHit { public Collider collider; }

	public static class Physics
	{
		// The nearest box the ray meets within maxDistance; a box that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			var o = origin.n;
			var d = N.Vector3.Normalize(direction.n);
			foreach (var box in Engine.active<BoxCollider>().Where(b => !(Engine.less(b.min, o) && Engine.less(o, b.max))))
			{
				var lo = N.Vector3.Min((box.min - o) / d, (box.max - o) / d);
				var hi = N.Vector3.Max((box.min - o) / d, (box.max - o) / d);
				var near = Math.Max(0, Math.Max(lo.X, Math.Max(lo.Y, lo.Z)));
				var far = Math.Min(hi.X, Math.Min(hi.Y, hi.Z));
				if (near <= far && near <= maxDistance)
				{
					maxDistance = near;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Animator : Component
	{
		public float speed = 1;
		// The state Play started last.
		public string playing;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
		public void SetBool(string name, bool value) => bools[name] = value;
		public void Play(string stateName, int layer) => playing = stateName;
	}

	public class Rigidbody : Component { public bool isKinematic; }

	public class CharacterController : Component
	{
		/// <summary>
		/// This casts a ray each time it is read. Unity reports whether the last Move touched
		/// ground.
		/// </summary>
		public bool isGrounded => Physics.Raycast(transform.position + new Vector3(0, 0.1f, 0), new Vector3(0, -1, 0), out _, 0.2f);
		/// <summary>
		/// This moves the full motion through any collider. Unity stops the controller at
		/// colliders.
		/// </summary>
		public void Move(Vector3 motion) => transform.position += motion;
	}

	public class Camera : Component
	{
		public static Camera main => Engine.objects.FirstOrDefault(g => g.tag == "MainCamera")?.GetComponent<Camera>();
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + random.NextSingle() * (max - min);
	}

	public static class Mathf { public const float Infinity = float.PositiveInfinity; }

	public static class Debug
	{
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0) { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are held in memory only, for this process. Unity keeps them between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static bool HasKey(string key) => ints.ContainsKey(key);
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public class WaitForSeconds
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitUntil
	{
		internal Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
	}

	// The engine's loop, and Frame, the one call its API lacks.
	public static class Engine
	{
		// Every object of the loaded scene.
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator body)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static object call(MonoBehaviour m, string method, params object[] args) =>
			m ? m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, args) : null;
		internal static List<T> active<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		internal static bool less(N.Vector3 a, N.Vector3 b) => a.X < b.X && a.Y < b.Y && a.Z < b.Z;

		// Awake and OnEnable run as a script is added; a public field of a [Serializable] class type
		// gets a new instance, as the engine's serializer gives it.
		internal static Component add(GameObject g, Component c)
		{
			c.gameObject = g;
			g.components.Add(c);
			foreach (var f in c.GetType().GetFields())
				if (f.GetValue(c) == null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			if (c is MonoBehaviour m && g.activeInHierarchy)
			{
				m.started = false;
				call(m, "Awake");
				call(m, "OnEnable");
			}
			return c;
		}

		internal static GameObject copy(GameObject original)
		{
			var g = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			g.SetActive(original.activeSelf);
			g.transform.position = original.transform.position;
			foreach (var c in original.components.Where(c => c is not Transform)) add(g, c.clone());
			foreach (var child in original.transform.children) copy(child.gameObject).transform.SetParent(g.transform);
			return g;
		}

		// Runs a coroutine up to its first yield; it goes on in later frames.
		internal static void startCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (step(body)) coroutines.Add((owner, body));
		}

		static bool step(IEnumerator body)
		{
			if (!body.MoveNext()) return false;
			if (body.Current is WaitForSeconds w) w.until = Time.time + w.seconds;
			return true;
		}

		// One frame of the given length: Start, FixedUpdate, trigger entries, Update, then the
		// coroutines that were waiting when the frame began.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds;
			Time.time += seconds;
			var waiting = coroutines.ToList();
			foreach (var m in active<MonoBehaviour>().Where(m => !m.started))
			{
				m.started = true;
				if (call(m, "Start") is IEnumerator body) startCoroutine(m, body);
			}
			active<MonoBehaviour>().ForEach(m => call(m, "FixedUpdate"));
			var now = new HashSet<(Collider, Collider)>();
			foreach (var trigger in active<BoxCollider>().Where(b => b.isTrigger))
				foreach (var other in active<BoxCollider>().Where(b => b != trigger && less(N.Vector3.Max(b.min, trigger.min), N.Vector3.Min(b.max, trigger.max))))
					if (now.Add((trigger, other)) && !touching.Contains((trigger, other)))
						trigger.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => call(m, "OnTriggerEnter", other));
			touching = now;
			active<MonoBehaviour>().ForEach(m => call(m, "Update"));
			foreach (var c in waiting)
			{
				var ready = c.body.Current switch
				{
					WaitForSeconds w => Time.time >= w.until,
					WaitUntil w => w.predicate(),
					_ => true
				};
				if (!c.owner || !c.owner.gameObject.activeInHierarchy || ready && !step(c.body)) coroutines.Remove(c);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }

	// Loading a scene unloads the objects of the one before; the caller builds the new one's.
	public static class SceneManager
	{
		static Scene active;
		public static Scene GetActiveScene() => active;
		public static void LoadScene(string sceneName)
		{
			// Objects go at once. Unity finishes loading a scene on the next frame.
			foreach (var g in Engine.objects.ToList()) Object.Destroy(g);
			active.name = sceneName;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
	public class Toggle : Component { public bool isOn; }
}
