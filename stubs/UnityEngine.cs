// A plain stand-in for the Unity engine: the members the scripts call, box colliders, and a player loop
// stepped one frame of 0.1 s at a time. It logs, and renders and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Each Step starts new behaviours, sends trigger messages and then Update, raises the frame
	/// count, resumes due coroutines and collects OnGUI. So a line logged in Start or Update
	/// carries the stamp from before the count rises.
	/// </summary>
	public struct Vector3(float x, float y, float z)
	{
		public float x = x, y = y, z = z;
		public static Vector3 zero => new(0, 0, 0);
		public static Vector3 one => new(1, 1, 1);
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(float d, Vector3 a) => new(d * a.x, d * a.y, d * a.z);
		public Vector3 normalized => 1 / (float)Math.Sqrt(x * x + y * y + z * z) * this;
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion(float x, float y, float z, float w)
	{
		public float x = x, y = y, z = z, w = w;
		public static Quaternion identity => new(0, 0, 0, 1);
		// Degrees about z, then x, then y, as in Unity.
		public static Quaternion Euler(float x, float y, float z) => Axis(Vector3.up, y) * Axis(new Vector3(1, 0, 0), x) * Axis(Vector3.forward, z);
		static Quaternion Axis(Vector3 axis, float degrees)
		{
			var s = (float)Math.Sin(degrees * Math.PI / 360);
			return new(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(degrees * Math.PI / 360));
		}
		public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new(r.x, r.y, r.z);
		}
	}

	// An affine map of points.
	public class Matrix4x4
	{
		Func<Vector3, Vector3> map;
		public static Matrix4x4 identity => new() { map = v => v };
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new() { map = v => pos + q * new Vector3(s.x * v.x, s.y * v.y, s.z * v.z) };
		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) => new() { map = v => a.map(b.map(v)) };
		public Vector3 MultiplyPoint(Vector3 v) => map(v);
	}

	public struct Ray(Vector3 origin, Vector3 direction)
	{
		public Vector3 origin = origin, direction = direction.normalized;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody => collider.GetComponent<Rigidbody>();
	}

	/// <summary>
	/// All four arguments are dropped, unlike Unity's Rect, which keeps them.
	/// </summary>
	public struct Rect { public Rect(float x, float y, float width, float height) { } }

	public class Object
	{
		public string name;
		public override string ToString() => name ?? GetType().Name;
		/// <summary>
		/// Removal happens at once and from the whole scene, while Unity's Destroy waits until the
		/// current frame's update ends.
		/// </summary>
		public static void Destroy(GameObject obj)
		{
			PlayerLoop.objects.Remove(obj);
			Debug.Log(obj + " destroyed");
		}
		/// <summary>
		/// Components are shallow memberwise copies, so a list field stays shared with the original
		/// and the copy gets no Awake, unlike Unity, which copies serialized data and wakes the new
		/// behaviours.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			var copy = new GameObject(original + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
			copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			copy.components.ForEach(c => c.gameObject = copy);
			copy.transform = (Transform)copy.components[0];
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new();
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}
		public Animation animation => GetComponent<Animation>();
		/// <summary>
		/// Unlike Unity, activating an object calls no Awake or OnEnable.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelf != value) Debug.Log(this + (value ? " shown" : " hidden"));
			activeSelf = value;
		}
		// Awake runs here on an active object, else before the behaviour's Start.
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (activeSelf) (component as MonoBehaviour)?.Wake();
			return component;
		}
		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
		/// <summary>
		/// Only this object is searched; Unity's version also looks through its children.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component => GetComponent<T>();
		public static GameObject Find(string name) => PlayerLoop.objects.Find(o => o.activeSelf && o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Light light => GetComponent<Light>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, Vector3.one);
		public Matrix4x4 worldToLocalMatrix => Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(rotation), Vector3.one) * Matrix4x4.TRS(Vector3.zero - position, Quaternion.identity, Vector3.one);
	}

	public class Behaviour : Component
	{
		bool on = true;
		/// <summary>
		/// The setter only logs; Unity also sends OnEnable or OnDisable.
		/// </summary>
		public bool enabled { get => on; set { if (on != value) Debug.Log(gameObject + " " + GetType().Name + (value ? " on" : " off")); on = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;
		internal void Wake() { if (!awake) PlayerLoop.Send(this, "Awake"); awake = true; }
		public void StartCoroutine(IEnumerator routine) => PlayerLoop.Run(this, routine);
	}

	// The one shape: a box of the given size around its object's position.
	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;
		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position, s = size + other.size;
			return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
		}
		// Where the ray enters the box; not above 0 if it starts inside or misses.
		internal float Distance(Ray ray)
		{
			Vector3 low = transform.position - 0.5f * size - ray.origin, high = transform.position + 0.5f * size - ray.origin, d = ray.direction;
			float[] a = { low.x / d.x, low.y / d.y, low.z / d.z }, b = { high.x / d.x, high.y / d.y, high.z / d.z };
			float near = a.Zip(b, Math.Min).Max(), far = a.Zip(b, Math.Max).Min();
			return near <= far ? near : -1;
		}
	}

	public class TerrainCollider : Collider { }
	public class MeshCollider : Collider { public Mesh sharedMesh; }
	public class MeshFilter : Component { public Mesh sharedMesh; }
	public class Mesh : Object { }
	public class Terrain : Component { }
	public class Rigidbody : Component { }
	public class Light : Behaviour { public float intensity; }
	public class AudioClip : Object { }
	public class WaitForSeconds(float seconds) { public float seconds = seconds; }

	public class Camera : Behaviour
	{
		public static Camera main => PlayerLoop.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
		public Ray ViewportPointToRay(Vector3 point) => new(transform.position, transform.rotation * new Vector3(point.x - 0.5f, point.y - 0.5f, 1));
	}

	public class AudioSource : Component
	{
		public void Play() => Debug.Log(gameObject + " plays");
		public void Stop() => Debug.Log(gameObject + " stops");
		public void PlayOneShot(AudioClip clip) => Debug.Log(gameObject + " plays " + clip);
	}

	public class Animation : Component { public void Play(string animation) => Debug.Log(gameObject + " plays " + animation); }

	// The host sets pressed for one frame, held for as long as it likes.
	public static class Input
	{
		public static HashSet<string> pressed = new(), held = new();
		public static bool GetKeyDown(string name) => pressed.Contains(name);
		public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
		public static bool GetButton(string buttonName) => held.Contains(buttonName);
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) => Raycast(new Ray(origin, direction), out hitInfo, distance);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = PlayerLoop.Live<Collider>().Select(c => new RaycastHit { collider = c, distance = c.Distance(ray) })
				.Where(h => h.distance > 0 && h.distance <= distance).OrderBy(h => h.distance).FirstOrDefault();
			hitInfo.point = ray.origin + hitInfo.distance * ray.direction;
			return hitInfo.collider != null;
		}
	}

	public static class Time { public static int frameCount; public static float time => frameCount / 10f; }

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static int Clamp(int value, int min, int max) => Math.Max(min, Math.Min(max, value));
	}

	public static class Random
	{
		static System.Random random = new();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Debug
	{
		public static List<string> lines = new();
		public static void Log(object message)
		{
			lines.Add($"[{Time.time:0.0}] {message}");
			Console.WriteLine(lines[^1]);
		}
		public static void LogError(object message) => Log("Error: " + message);
	}

	public static class Screen { public static int width = 800, height = 600; }

	// What OnGUI drew in the last frame, for the host to show.
	public static class GUI
	{
		public static List<string> shown = new();
		public static void Label(Rect position, string text) => shown.Add(text);
		public static void Box(Rect position, string text) => shown.Add(text);
	}

	public static class Application
	{
		public static string loadedLevelName;
		/// <summary>
		/// Only the name is kept, and no scene is unloaded or loaded, unlike Unity.
		/// </summary>
		public static void LoadLevel(string name) { loadedLevelName = name; Debug.Log("level " + name + " loaded"); }
	}

	// The host's handle: Step runs one frame, Clear empties the scene.
	public static class PlayerLoop
	{
		public static List<GameObject> objects = new();
		static List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new();
		static HashSet<(Collider trigger, Collider other)> touching = new();

		public static void Clear()
		{
			objects.Clear();
			routines.Clear();
			touching.Clear();
			Input.held.Clear();
			Debug.lines.Clear();
			Time.frameCount = 0;
			Application.loadedLevelName = null;
		}

		internal static List<T> Live<T>() where T : Behaviour => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).Where(b => b.enabled).ToList();

		public static void Step()
		{
			foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
			{
				b.started = true;
				b.Wake();
				Send(b, "Start");
				Send(b, "Main");
			}
			var bodies = Live<Collider>().Where(c => c.GetComponent<Rigidbody>() != null).ToList();
			var now = Live<Collider>().Where(t => t.isTrigger).SelectMany(t => bodies.Where(c => c.gameObject != t.gameObject && c.Overlaps(t)).Select(c => (t, c))).ToHashSet();
			foreach (var pair in touching.Except(now)) Tell(pair, "OnTriggerExit");
			foreach (var pair in now)
			{
				if (!touching.Contains(pair)) Tell(pair, "OnTriggerEnter");
				Tell(pair, "OnTriggerStay");
			}
			touching = now;
			Live<MonoBehaviour>().ForEach(b => Send(b, "Update"));
			Time.frameCount++;
			var due = routines.Where(r => r.frame <= Time.frameCount).ToList();
			routines.RemoveAll(due.Contains);
			due.ForEach(r => Run(r.owner, r.routine));
			GUI.shown.Clear();
			Live<MonoBehaviour>().ForEach(b => Send(b, "OnGUI"));
			Input.pressed.Clear();
		}

		static void Tell((Collider trigger, Collider other) pair, string message)
		{
			// Only behaviours on the trigger's object hear of the overlap; Unity also tells the
			// other collider's object.
			if (objects.Contains(pair.trigger.gameObject)) pair.trigger.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList().ForEach(b => Send(b, message, pair.other));
		}

		// Calls a message by name, public or not; one that returns IEnumerator runs as a coroutine.
		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method?.Invoke(b, method.GetParameters().Length == 0 ? null : args) is IEnumerator routine) Run(b, routine);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			// Only a destroyed owner ends a routine, and one on a hidden object runs on, while
			// Unity stops coroutines when their object is deactivated.
			if (!objects.Contains(owner.gameObject) || !routine.MoveNext()) return;
			var wait = routine.Current as WaitForSeconds;
			routines.Add((owner, routine, Time.frameCount + (wait == null ? 1 : (int)Math.Round(wait.seconds * 10))));
		}
	}
}
