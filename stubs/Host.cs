// The stand-in's own host hooks, not part of Unity: what the Unity editor and player do around the
// game's scripts (scenes, the frame loop, touch, keys and collisions), reduced to calls that the
// example and the tests make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.EventSystems;

namespace StandIn
{
	public static class Host
	{
		/// <summary>
		/// Every frame moves time on by exactly this step and runs FixedUpdate exactly once,
		/// whereas in Unity the frame time varies and FixedUpdate may run zero, one or several
		/// times in a frame.
		/// </summary>
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<Running> coroutines = new List<Running>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> guiClicks = new HashSet<string>();
		internal static readonly List<Vector3[]> gizmoLines = new List<Vector3[]>();
		internal static readonly List<Vector3> gizmoSpheres = new List<Vector3>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		private static string pendingScene;
		private static int frame;
		internal static double time;
		internal static bool quit;

		internal class Running
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string name;
			public double resumeAt;
			public int resumeFrame;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
		}

		/// <summary>Every line that Debug.Log and print wrote, and every scene load.</summary>
		public static readonly List<string> Log = new List<string>();
		public static string ActiveScene { get; private set; }
		public static bool QuitRequested { get { return quit; } }
		public static IDictionary<string, object> Prefs { get { return PlayerPrefs.values; } }
		public static IList<Vector3[]> GizmoLines { get { return gizmoLines; } }
		public static IList<Vector3> GizmoSpheres { get { return gizmoSpheres; } }

		/// <summary>An object in the scene by name or path, active or not.</summary>
		public static GameObject FindAny(string path)
		{
			string[] parts = path.Split(new[] { '/' }, 2);
			foreach (GameObject root in roots.ToArray()) {
				foreach (Transform t in FindAll(root.transform, parts[0])) {
					Transform found = parts.Length == 1 ? t : t.Find(parts[1]);
					if (found != null)
						return found.gameObject;
				}
			}
			return null;
		}

		private static IEnumerable<Transform> FindAll(Transform t, string name)
		{
			if (t.name == name)
				yield return t;
			foreach (Transform child in t.children.ToArray())
				foreach (Transform found in FindAll(child, name))
					yield return found;
		}

		internal static void Say(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Takes an object and its children out of the scene, as a prefab to copy.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			roots.Remove(go);
			return go;
		}

		/// <summary>A fresh start, as on a new install: every object but those kept across loads goes, the saved prefs and the input are cleared, and the scene is loaded.</summary>
		public static void LoadFirstScene(string name)
		{
			PlayerPrefs.values.Clear();
			keysDown.Clear();
			keysUp.Clear();
			keysPressed.Clear();
			axes.Clear();
			guiClicks.Clear();
			quit = false;
			Load(name);
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !quit; i++)
				RunFrame();
		}

		public static void PressKey(KeyCode key) { keysPressed.Add(key); }
		public static void HoldAxis(string name, float value) { axes[name] = value; }
		public static void ClickGui(string label) { guiClicks.Add(label.Replace('\n', ' ')); }

		/// <summary>A swipe across the object's drag handlers, from one screen x to another.</summary>
		public static void Drag(GameObject target, float fromX, float toX)
		{
			foreach (Component c in target.components.ToArray()) {
				if (c is IBeginDragHandler)
					((IBeginDragHandler)c).OnBeginDrag(new PointerEventData { position = new Vector2(fromX, 0f) });
				if (c is IDragHandler)
					((IDragHandler)c).OnDrag(new PointerEventData { position = new Vector2((fromX + toX) / 2f, 0f) });
				if (c is IEndDragHandler)
					((IEndDragHandler)c).OnEndDrag(new PointerEventData { position = new Vector2(toX, 0f) });
			}
		}

		/// <summary>The trigger on target meets other: phase is "Enter", "Stay" or "Exit".</summary>
		public static void Trigger(GameObject target, GameObject other, string phase)
		{
			// Only target hears the message, and neither object needs a Rigidbody, whereas Unity
			// sends trigger and collision messages to both objects and only when one of them has a
			// Rigidbody.
			if (Touchable(target))
				SendAll(target, "OnTrigger" + phase, other.GetComponent<Collider>());
		}

		/// <summary>Target collides with other at a relative velocity, touching at other's closest point: phase is "Enter", "Stay" or "Exit".</summary>
		public static void Collide(GameObject target, GameObject other, Vector3 relativeVelocity, string phase)
		{
			if (!Touchable(target))
				return;
			Collider collider = other.GetComponent<Collider>();
			Vector3 point = collider.ClosestPointOnBounds(target.transform.position);
			var collision = new Collision {
				relativeVelocity = relativeVelocity,
				collider = collider,
				contacts = new[] { new ContactPoint { point = point, normal = (target.transform.position - point).normalized } }
			};
			SendAll(target, "OnCollision" + phase, collision);
		}

		private static bool Touchable(GameObject target)
		{
			Collider collider = target.GetComponent<Collider>();
			return InScene(target) && target.activeInHierarchy && collider != null && collider.enabled;
		}

		private static void SendAll(GameObject target, string message, object argument)
		{
			// Disabled behaviours are skipped here, while Unity also sends trigger and collision
			// messages to disabled scripts.
			foreach (Component c in target.components.ToArray())
				if (c is Behaviour && ((Behaviour)c).enabled)
					Send(c, message, argument);
		}

		// The engine's side.

		internal static bool InScene(GameObject go) { return roots.Contains(go.transform.root.gameObject); }

		internal static List<GameObject> ActiveObjects()
		{
			var found = new List<GameObject>();
			foreach (GameObject root in roots.ToArray())
				Collect(root, found);
			return found;
		}

		private static void Collect(GameObject go, List<GameObject> found)
		{
			if (!go.activeSelf || go.destroyed)
				return;
			found.Add(go);
			foreach (Transform child in go.transform.children.ToArray())
				Collect(child.gameObject, found);
		}

		private static List<MonoBehaviour> Live()
		{
			var live = new List<MonoBehaviour>();
			foreach (GameObject go in ActiveObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						live.Add((MonoBehaviour)c);
			return live;
		}

		private static bool Runs(Behaviour b) { return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy && InScene(b.gameObject); }

		/// <summary>Calls a message such as "Update" on a component if it has one, public or private.</summary>
		internal static void Send(Component target, string message, params object[] args)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method)) {
				for (Type t = type; t != null && method == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == message && m.GetParameters().Length == args.Length)
							method = m;
				messages[key] = method;
			}
			if (method == null)
				return;
			try {
				method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				// A message that throws stops the whole frame here, whereas Unity logs the
				// exception and goes on with the other scripts.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		/// <summary>Awake, then OnEnable, for the not yet awoken components of an active object in the scene and its children.</summary>
		internal static void Wake(GameObject go)
		{
			if (!go.activeSelf || !InScene(go))
				return;
			foreach (Component c in go.components.ToArray()) {
				if (c.awoken || !(c is MonoBehaviour))
					continue;
				c.awoken = true;
				Send(c, "Awake");
				if (((Behaviour)c).enabled && !doomed.Contains(go))
					Send(c, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToArray())
				Wake(child.gameObject);
		}

		internal static void Sleep(GameObject go)
		{
			coroutines.RemoveAll(r => r.owner.gameObject == go);
			foreach (Component c in go.components.ToArray())
				if (c.awoken && c is Behaviour && ((Behaviour)c).enabled)
					Send(c, "OnDisable");
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					Sleep(child.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var running = new Running { owner = owner, routine = routine, name = name };
			coroutines.Add(running);
			Step(running);
			return new Coroutine();
		}

		/// <summary>Runs a coroutine to its next yield and sets when it goes on.</summary>
		private static void Step(Running running)
		{
			if (!running.routine.MoveNext()) {
				coroutines.Remove(running);
				return;
			}
			WaitForSeconds wait = running.routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds, a nested Coroutine included, resumes on
			// the next frame, whereas Unity waits for a nested coroutine to finish.
			running.resumeAt = wait == null ? 0 : time + wait.seconds - 1e-6;
			running.resumeFrame = frame + 1;
		}

		/// <summary>Makes an out-of-scene copy of an object and its children; map pairs each original object and component with its copy.</summary>
		internal static GameObject Copy(GameObject source, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
		{
			var pairs = new List<Component>();
			GameObject copy = CopyTree(source, null, map, pairs);
			// Components whose types come from this assembly have their private fields copied too,
			// and arrays that do not hold Unity objects, lists and other class values end up
			// shared with the source, unlike Unity's serialized copy.
			for (int i = 0; i < pairs.Count; i += 2)
				for (Type t = pairs[i].GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && (t.Assembly == typeof(Host).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
							f.SetValue(pairs[i + 1], Remap(f.GetValue(pairs[i]), map));
			return copy;
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<UnityEngine.Object, UnityEngine.Object> map, List<Component> pairs)
		{
			var copy = new GameObject(source.name, false) { tag = source.tag };
			if (!source.activeSelf)
				copy.SetActive(false);
			map[source] = copy;
			copy.components.Clear();
			foreach (Component c in source.components) {
				var made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
				pairs.Add(c);
				pairs.Add(made);
			}
			if (parent != null)
				parent.children.Add(copy.transform);
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, copy.transform, map, pairs);
			return copy;
		}

		private static object Remap(object value, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
		{
			UnityEngine.Object mapped;
			if (value is UnityEngine.Object && map.TryGetValue((UnityEngine.Object)value, out mapped))
				return mapped;
			Array array = value as Array;
			if (array != null && typeof(UnityEngine.Object).IsAssignableFrom(array.GetType().GetElementType())) {
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
					array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			return value;
		}

		private static void Load(string name)
		{
			pendingScene = null;
			foreach (GameObject root in roots.ToArray())
				if (!kept.Contains(root))
					Destroy(root);
			ActiveScene = name;
			Say("[scene] " + name);
			scenes[name]();
		}

		/// <summary>
		/// OnDisable is sent here, but OnDestroy never is, unlike Unity.
		/// </summary>
		private static void Destroy(GameObject go)
		{
			if (go.activeInHierarchy && InScene(go))
				Sleep(go);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			roots.Remove(go);
			kept.Remove(go);
			foreach (Transform t in go.GetComponentsInChildren<Transform>())
				t.gameObject.destroyed = true;
			coroutines.RemoveAll(r => r.owner.gameObject.destroyed);
			invokes.RemoveAll(i => i.owner.gameObject.destroyed);
		}

		/// <summary>One frame of 0.02 s: Start where due, FixedUpdate and a physics step, Update, coroutines, Invoke, LateUpdate, OnGUI and gizmos, then destroys and a scene load.</summary>
		private static void RunFrame()
		{
			frame++;
			keysUp.Clear();
			keysUp.UnionWith(keysDown);
			keysDown.Clear();
			keysDown.UnionWith(keysPressed);
			keysPressed.Clear();

			for (bool any = true; any; ) {
				any = false;
				foreach (MonoBehaviour b in Live()) {
					if (b.started || !b.awoken || !Runs(b))
						continue;
					b.started = any = true;
					Send(b, "Start");
				}
			}
			time += FrameTime;

			Phase("FixedUpdate");
			foreach (GameObject go in ActiveObjects()) {
				Rigidbody body = go.GetComponent<Rigidbody>();
				// Only the velocity moves a body, with frozen axes held in place; there is no
				// gravity, rotation or collision, so contacts come only from Trigger and Collide.
				if (body == null)
					continue;
				Vector3 p = go.transform.position, v = body.velocity * FrameTime;
				RigidbodyConstraints c = body.constraints;
				go.transform.position = new Vector3(
					(c & RigidbodyConstraints.FreezePositionX) != 0 ? p.x : p.x + v.x,
					(c & RigidbodyConstraints.FreezePositionY) != 0 ? p.y : p.y + v.y,
					(c & RigidbodyConstraints.FreezePositionZ) != 0 ? p.z : p.z + v.z);
			}
			Phase("Update");
			foreach (Running running in coroutines.ToArray())
				if (coroutines.Contains(running) && running.resumeFrame <= frame && running.resumeAt <= time)
					Step(running);
			foreach (Invocation due in invokes.FindAll(i => i.due <= time + 1e-6)) {
				if (invokes.Remove(due) && due.owner.gameObject.activeInHierarchy && InScene(due.owner.gameObject))
					Send(due.owner, due.name);
			}
			Phase("LateUpdate");
			// OnGUI and OnDrawGizmos run once in every frame, whereas Unity calls OnGUI once per
			// GUI event and draws gizmos only in the editor.
			Phase("OnGUI");
			guiClicks.Clear();
			gizmoLines.Clear();
			gizmoSpheres.Clear();
			Phase("OnDrawGizmos");

			foreach (GameObject go in doomed.ToArray())
				Destroy(go);
			doomed.Clear();
			if (pendingScene != null)
				Load(pendingScene);
		}

		private static void Phase(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && Runs(b))
					Send(b, message);
		}

		internal static void RequestScene(string name) { pendingScene = name; }
	}
}
