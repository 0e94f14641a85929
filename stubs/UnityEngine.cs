// Stand-in for the Unity engine (namespace UnityEngine): not the engine, only the types and members
// that the game's scripts use, written from those callers. Objects, components and transforms are
// kept for real, and StandIn.Host runs their messages, coroutines, physics steps and scene loads;
// rendering and sound are only kept as state that can be read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Host.Copy(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.roots.Add(copy);
			Host.Wake(copy);
			return (T)map[original];
		}

		/// <summary>
		/// Only a GameObject is queued for removal in this stub; passing a component does nothing,
		/// unlike Unity, which removes that component from its object.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null && !Host.doomed.Contains(go))
				Host.doomed.Add(go);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			Host.kept.Add(go.transform.root.gameObject);
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		private bool active = true;

		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			if (inScene)
				Host.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Host.Wake(this);
			else if (was && !activeInHierarchy)
				Host.Sleep(this);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			if (component is Transform) {
				// A RectTransform takes the place of the plain Transform, as in Unity.
				Transform old = transform, added = component as Transform;
				added.CopyPlace(old);
				components[0] = added;
				return component;
			}
			components.Add(component);
			if (activeInHierarchy)
				Host.Wake(this);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T)
					return c as T;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			return components.FindAll(c => c is T).ConvertAll(c => c as T).ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			CollectInChildren(found);
			return found.ToArray();
		}

		internal void CollectInChildren<T>(List<T> found) where T : class
		{
			if (!activeInHierarchy && transform.parent != null)
				return;
			foreach (Component c in components)
				if (c is T)
					found.Add(c as T);
			foreach (Transform child in transform.children)
				child.gameObject.CollectInChildren(found);
		}

		/// <summary>An active object by name, or by a path of names such as "A/B/C".</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in Host.ActiveObjects()) {
				if (go.name != parts[0])
					continue;
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++) {
					t = t.Find(parts[i]);
					if (t != null && !t.gameObject.activeSelf)
						t = null;
				}
				if (t != null)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.ActiveObjects().FindAll(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy)
					Host.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return Host.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
		}
		public void StopCoroutine(string methodName) { Host.coroutines.RemoveAll(c => c.owner == this && c.name == methodName); }
		public void StopCoroutine(IEnumerator routine) { Host.coroutines.RemoveAll(c => c.owner == this && c.routine == routine); }
		public void StopAllCoroutines() { Host.coroutines.RemoveAll(c => c.owner == this); }

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { owner = this, name = methodName, due = Host.time + time }); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.name == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void CopyPlace(Transform old)
		{
			parentTransform = old.parentTransform;
			if (parentTransform != null)
				parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			children.AddRange(old.children);
			foreach (Transform child in children)
				child.parentTransform = this;
			localPosition = old.localPosition;
			localRotation = old.localRotation;
			localScale = old.localScale;
		}

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				else
					Host.roots.Remove(gameObject);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				else
					Host.roots.Add(gameObject);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 scale = lossyScale;
			return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}

		/// <summary>A child by name, or by a path of names; inactive children count.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
	}

	public class RectTransform : Transform { }

	public static class Time
	{
		public static float deltaTime { get { return Host.FrameTime; } }
		public static float time { get { return (float)Host.time; } }
	}

	public static class Debug
	{
		/// <summary>
		/// Fixed at true in this stub; in Unity it is true only in the editor or a development
		/// build.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Host.Say(message == null ? "Null" : message.ToString()); }

		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Host.keysUp.Contains(key); }

		/// <summary>
		/// Returns the held value at once with no ramp, unlike Unity's key-driven axes, which move
		/// toward the held value over time.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return Host.axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Only raises a flag for the host in this stub, unlike Unity, which closes the running
		/// player.
		/// </summary>
		public static void Quit() { Host.quit = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, unlike Unity, which reports the size of the actual
		/// window.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory only for the life of the process, unlike Unity, which writes the values
		/// to storage that outlives the run.
		/// </summary>
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	// Physics: bodies move by their velocity each fixed step, and rays hit boxes.

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>
		/// Any collider but a box reports a zero-size box at its position in this stub, unlike
		/// Unity, which gives the extent of its shape.
		/// </summary>
		public virtual Bounds bounds { get { Vector3 p = transform.position; return new Bounds { min = p, max = p }; } }

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				var box = new Bounds { min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue, float.MinValue) };
				for (int i = 0; i < 8; i++) {
					Vector3 corner = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)));
					box.min = new Vector3(Math.Min(box.min.x, corner.x), Math.Min(box.min.y, corner.y), Math.Min(box.min.z, corner.z));
					box.max = new Vector3(Math.Max(box.max.x, corner.x), Math.Max(box.max.y, corner.y), Math.Max(box.max.z, corner.z));
				}
				return box;
			}
		}

		/// <summary>The distance along the ray to where it enters this box, or -1 when it misses or starts inside.</summary>
		internal float Enter(Vector3 origin, Vector3 direction, out Vector3 normal)
		{
			normal = Vector3.zero;
			Vector3 o = transform.InverseTransformPoint(origin) - center;
			Vector3 d = transform.InverseTransformPoint(origin + direction) - center - o;
			Vector3 half = size * 0.5f;
			float near = float.MinValue, far = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
			int face = -1;
			for (int axis = 0; axis < 3; axis++) {
				if (Math.Abs(ds[axis]) < 1e-9f) {
					if (Math.Abs(os[axis]) > hs[axis])
						return -1f;
					continue;
				}
				float t1 = (-hs[axis] - os[axis]) / ds[axis], t2 = (hs[axis] - os[axis]) / ds[axis];
				if (Math.Min(t1, t2) > near) {
					near = Math.Min(t1, t2);
					face = axis;
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (face < 0 || near > far || near < 0f)
				return -1f;
			float[] n = new float[3];
			n[face] = ds[face] > 0 ? -1f : 1f;
			normal = (transform.rotation * new Vector3(n[0], n[1], n[2])).normalized;
			return near;
		}
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		/// <summary>
		/// Never updated in this stub, unlike Unity, which reports the wheel's turning speed.
		/// </summary>
		public float rpm;
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public ContactPoint[] contacts;

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		/// <summary>Every object is on layer 0, so a mask without that layer hits nothing.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			if ((layerMask & 1) == 0)
				return false;
			Vector3 dir = direction.normalized;
			// Only enabled BoxColliders are tested against the ray in this stub, unlike Unity's
			// raycast, which also hits other collider shapes.
			foreach (GameObject go in Host.ActiveObjects()) {
				foreach (Component c in go.components) {
					BoxCollider box = c as BoxCollider;
					Vector3 normal = Vector3.zero;
					float distance = box != null && box.enabled ? box.Enter(origin, dir, out normal) : -1f;
					if (distance >= 0f && distance <= maxDistance && distance < hitInfo.distance)
						hitInfo = new RaycastHit { point = origin + dir * distance, normal = normal, distance = distance, collider = box };
				}
			}
			return hitInfo.collider != null;
		}
	}

	// Rendering and sound: kept as state only.

	public class Material : Object { }

	public class Sprite : Object { }

	public class Light : Behaviour { }

	public class Camera : Behaviour
	{
		/// <summary>The active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color fogColor;
		public static bool fog;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		private Vector3[] points = new Vector3[0];
		internal MeshFilter owner;

		public Bounds bounds { get; private set; }

		/// <summary>Reading or writing the vertices copies them, as in Unity.</summary>
		public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }

		public void RecalculateBounds()
		{
			var box = new Bounds();
			for (int i = 0; i < points.Length; i++) {
				Vector3 p = points[i];
				box.min = i == 0 ? p : new Vector3(Math.Min(box.min.x, p.x), Math.Min(box.min.y, p.y), Math.Min(box.min.z, p.z));
				box.max = i == 0 ? p : new Vector3(Math.Max(box.max.x, p.x), Math.Max(box.max.y, p.y), Math.Max(box.max.z, p.z));
			}
			bounds = box;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh = new Mesh();

		/// <summary>The filter's own copy of the shared mesh, made on first use, as in Unity.</summary>
		public Mesh mesh
		{
			get
			{
				if (sharedMesh.owner != this)
					sharedMesh = new Mesh { name = sharedMesh.name, vertices = sharedMesh.vertices, owner = this };
				return sharedMesh;
			}
		}
	}

	public class ParticleSystem : Component
	{
		public int particleCount { get; private set; }

		/// <summary>
		/// The count only grows in this stub; in Unity emitted particles die after their lifetime,
		/// so particleCount falls again.
		/// </summary>
		public void Emit(int count) { particleCount += count; }
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		/// <summary>
		/// A trigger stays true in this stub until it is set to false, unlike Unity, where a
		/// transition consumes it and resets it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }

		public bool GetBool(string name)
		{
			bool value;
			return parameters.TryGetValue(name, out value) && value;
		}
	}

	/// <summary>A blank clip: only its length is kept.</summary>
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		private double playedAt = double.MinValue;

		public AudioClip clip;
		public bool loop;
		public float pitch = 1f;
		public float volume = 1f;
		public float spatialBlend = 1f;

		/// <summary>True while the clip has time left, or while it loops.</summary>
		public bool isPlaying
		{
			get { return clip != null && playedAt != double.MinValue && (loop || Host.time - playedAt < clip.length); }
		}

		public void Play() { playedAt = Host.time; }
		public void Stop() { playedAt = double.MinValue; }
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to) { Host.gizmoLines.Add(new[] { from, to }); }
		public static void DrawWireSphere(Vector3 center, float radius) { Host.gizmoSpheres.Add(center); }
	}

	public static class GUI
	{
		/// <summary>True once for a label that the host clicked.</summary>
		public static bool Button(Rect position, string text)
		{
			return Host.guiClicks.Remove(text.Replace('\n', ' '));
		}
	}
}
