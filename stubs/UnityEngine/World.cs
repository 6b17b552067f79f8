// Stand-in for the Unity player loop: scene loads, lifecycle messages, coroutines, destroys and
// 2D triggers. World is not Unity's API: it is the small driver that the host and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal object m_wait;
		internal int m_frame;
		internal float m_until;
		internal bool m_done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_routine = routine; }
	}

	/// <summary>A scene load: done once the scene is built, held back while allowSceneActivation is false.</summary>
	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone;
		public bool allowSceneActivation = true;
		internal string m_scene;
		internal bool m_additive;
	}

	public static class World
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static List<Object> s_destroyQueue = new List<Object>();
		internal static List<AsyncOperation> s_loads = new List<AsyncOperation>();
		internal static bool s_building, s_tap, s_nextTap;
		internal static List<KeyCode> s_keys = new List<KeyCode>(), s_nextKeys = new List<KeyCode>();
		private static List<string> s_sceneNames = new List<string>();
		private static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		private static HashSet<(Collider2D, Collider2D)> s_contacts = new HashSet<(Collider2D, Collider2D)>();
		private static Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		private static int s_frame;
		private static float s_fixedTime;

		/// <summary>Set when Application.Quit is called.</summary>
		public static bool quit { get; internal set; }

		/// <summary>Registers the code that builds a scene, as the scene file would.</summary>
		public static void AddScene(string name, Action build)
		{
			s_sceneNames.Add(name);
			s_scenes[name] = build;
		}

		/// <summary>Queues a tap (a touch and its mouse click) for the next frame.</summary>
		public static void Tap() { s_nextTap = true; }

		public static void Key(KeyCode key) { s_nextKeys.Add(key); }

		/// <summary>Takes an object and its children out of the scene, to be cloned by Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			foreach(GameObject g in Tree(go))
			{
				g.m_prefab = true;
				s_objects.Remove(g);
			}
			return go;
		}

		/// <summary>Forgets every object, coroutine, load and input, without sending messages.</summary>
		public static void Reset()
		{
			foreach(GameObject go in s_objects)
			{
				go.m_destroyed = true;
				go.m_components.ForEach(c => c.m_destroyed = true);
			}
			s_objects.Clear(); s_coroutines.Clear(); s_destroyQueue.Clear(); s_loads.Clear(); s_contacts.Clear();
			s_keys.Clear(); s_nextKeys.Clear();
			s_tap = s_nextTap = quit = false;
			s_fixedTime = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Application.targetFrameRate = -1;
			Application.loadedLevelName = "";
		}

		/// <summary>One frame: Start, FixedUpdate, triggers, Update, coroutines, end of frame.</summary>
		public static void Step()
		{
			s_frame++;
			// Frame length is fixed rather than measured from the clock as in Unity: one over
			// targetFrameRate, or 1/60 s while that is -1 or 0, so 30 gives 0.0333 s.
			// smoothDeltaTime just copies deltaTime, with none of Unity's smoothing.
			Time.unscaledDeltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			Time.deltaTime = Time.smoothDeltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			s_tap = s_nextTap; s_nextTap = false;
			s_keys = s_nextKeys; s_nextKeys = new List<KeyCode>();

			foreach(Behaviour b in Live(b => !b.m_started))
			{
				b.m_started = true;
				Send(b, "Start", null);
			}
			for(s_fixedTime += Time.deltaTime; s_fixedTime >= Time.fixedDeltaTime; s_fixedTime -= Time.fixedDeltaTime)
				foreach(Behaviour b in Live(b => b.m_started)) if(b.enabled) Send(b, "FixedUpdate", null);
			// Trigger contacts are checked once a frame, after all of its FixedUpdate calls,
			// whereas Unity checks after each physics step; a frame that ran no fixed step still
			// checks here.
			Triggers();
			foreach(Behaviour b in Live(b => b.m_started)) if(b.enabled) Send(b, "Update", null);
			RunCoroutines(false);
			RunCoroutines(true);

			while(s_destroyQueue.Count > 0)
			{
				Object o = s_destroyQueue[0];
				s_destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			while(s_loads.Count > 0 && s_loads[0].allowSceneActivation)
			{
				AsyncOperation op = s_loads[0];
				s_loads.RemoveAt(0);
				Load(op);
			}
		}

		internal static AsyncOperation QueueLoad(string scene, bool additive)
		{
			AsyncOperation op = new AsyncOperation { m_scene = scene, m_additive = additive };
			s_loads.Add(op);
			return op;
		}

		/// <summary>A single load destroys all that DontDestroyOnLoad did not keep; the new scene wakes once it is built.</summary>
		private static void Load(AsyncOperation op)
		{
			if(!op.m_additive)
			{
				foreach(GameObject go in s_objects.Where(g => g.transform.parent == null && !g.m_keep).ToList())
					DestroyNow(go);
				Application.loadedLevelName = op.m_scene;
			}
			Console.WriteLine("Scene: " + op.m_scene + " loaded" + (op.m_additive ? " (additive)" : ""));
			int first = s_objects.Count;
			s_building = true;
			try { s_scenes[op.m_scene](); }
			finally { s_building = false; }
			foreach(GameObject go in s_objects.Skip(first).Where(g => g.transform.parent == null).ToList())
				Wake(go);
			op.isDone = true;
			// OnLevelWasLoaded gets the scene's position in AddScene's registration order, whereas
			// Unity passes its build-settings index.
			if(!op.m_additive)
				foreach(GameObject go in s_objects.ToList())
					Send(go, "OnLevelWasLoaded", s_sceneNames.IndexOf(op.m_scene));
		}

		/// <summary>Clones a GameObject's hierarchy, or a component's object; references inside it point at the clone's own.</summary>
		internal static Object Clone(Object original, Action<Transform> place)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			// Public and SerializeField fields are copied by reference only, so a list or array
			// field ends up shared by original and clone, whereas Unity's Instantiate gives the
			// clone its own copy.
			foreach(KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for(Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if(f.IsPublic || f.IsDefined(typeof(SerializeField)))
						{
							object value = f.GetValue(pair.Key);
							if(value is Object o && map.TryGetValue(o, out Object own)) value = own;
							f.SetValue(pair.Value, value);
						}
			if(place != null) place(clone.transform);
			if(!s_building) Wake(clone);
			return map[original];
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			Transform t = go.transform, s = source.transform;
			t.m_localPosition = s.m_localPosition;
			t.m_localRotation = s.m_localRotation;
			t.m_localScale = s.m_localScale;
			t.m_parent = parent;
			if(parent != null) parent.m_children.Add(t);
			map[source] = go;
			map[s] = t;
			foreach(Component c in source.m_components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = go;
				go.m_components.Add(copy);
				map[c] = copy;
			}
			foreach(Transform child in s.m_children) CloneTree(child.gameObject, t, map);
			return go;
		}

		/// <summary>Awake, then OnEnable where enabled, for the behaviours of a hierarchy that have not woken.</summary>
		internal static void Wake(GameObject root)
		{
			foreach(GameObject go in Tree(root).ToList())
				foreach(Behaviour b in go.m_components.OfType<Behaviour>().Where(b => !b.m_awoken).ToList())
				{
					b.m_awoken = true;
					Send(b, "Awake", null);
					if(b.enabled) Send(b, "OnEnable", null);
				}
		}

		/// <summary>OnDisable where enabled, then OnDestroy, for a behaviour that woke.</summary>
		private static void Unload(Behaviour b)
		{
			if(!b.m_awoken) return;
			if(b.enabled) Send(b, "OnDisable", null);
			Send(b, "OnDestroy", null);
		}

		private static void DestroyNow(Object o)
		{
			if(o == null) return;
			if(o is Component c)
			{
				if(c is Behaviour b) Unload(b);
				c.m_destroyed = true;
				c.gameObject.m_components.Remove(c);
				return;
			}
			if(!(o is GameObject root))
			{
				o.m_destroyed = true;
				return;
			}
			foreach(GameObject go in Tree(root).ToList())
				go.m_components.OfType<Behaviour>().ToList().ForEach(Unload);
			if(root.transform.m_parent != null) root.transform.m_parent.m_children.Remove(root.transform);
			foreach(GameObject go in Tree(root).ToList())
			{
				go.m_destroyed = true;
				go.m_components.ForEach(x => x.m_destroyed = true);
				s_objects.Remove(go);
			}
		}

		internal static void Advance(Coroutine c)
		{
			if(!c.m_routine.MoveNext())
			{
				c.m_done = true;
				return;
			}
			c.m_wait = c.m_routine.Current;
			c.m_frame = s_frame;
			if(c.m_wait is WaitForSeconds w) c.m_until = Time.time + w.m_seconds;
			if(c.m_wait is IEnumerator nested) c.m_wait = c.m_owner.StartCoroutine(nested);
		}

		/// <summary>Resumes each coroutine whose wait is over; a destroyed owner stops it.</summary>
		private static void RunCoroutines(bool endOfFrame)
		{
			foreach(Coroutine c in s_coroutines.ToList())
			{
				if(c.m_done) continue;
				if(c.m_owner == null)
				{
					c.m_done = true;
					continue;
				}
				bool ready;
				if(c.m_wait is WaitForEndOfFrame) ready = endOfFrame;
				else if(endOfFrame || c.m_frame == s_frame) ready = false;
				else if(c.m_wait is WaitForSeconds) ready = Time.time >= c.m_until;
				else if(c.m_wait is Coroutine inner) ready = inner.m_done;
				else if(c.m_wait is AsyncOperation op) ready = op.isDone;
				else ready = true;
				if(ready) Advance(c);
			}
			s_coroutines.RemoveAll(c => c.m_done);
		}

		/// <summary>Enter and exit messages for overlapping world bounds of enabled colliders, one side with a Rigidbody2D.</summary>
		private static void Triggers()
		{
			List<Collider2D> colliders = s_objects.SelectMany(g => g.m_components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for(int i = 0; i < colliders.Count; i++)
				for(int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					// No isTrigger flag is read: any two enabled colliders on different objects,
					// one with a Rigidbody2D, that Overlaps reports touching get trigger messages,
					// whereas Unity sends OnTriggerEnter2D only when at least one of the pair is a
					// trigger.
					if(a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null) && a.Overlaps(b))
						now.Add((a, b));
				}
			foreach((Collider2D a, Collider2D b) in now.Where(p => !s_contacts.Contains(p)))
			{
				Send(a.gameObject, "OnTriggerEnter2D", b);
				Send(b.gameObject, "OnTriggerEnter2D", a);
			}
			foreach((Collider2D a, Collider2D b) in s_contacts.Where(p => !now.Contains(p) && Valid(p.Item1) && Valid(p.Item2)))
			{
				Send(a.gameObject, "OnTriggerExit2D", b);
				Send(b.gameObject, "OnTriggerExit2D", a);
			}
			s_contacts = now;
		}

		private static bool Valid(Collider2D c)
		{
			return c != null && c.enabled;
		}

		private static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach(Transform child in go.transform.m_children.ToList())
				foreach(GameObject g in Tree(child.gameObject)) yield return g;
		}

		/// <summary>The awake, enabled behaviours that pass the filter.</summary>
		private static List<Behaviour> Live(Func<Behaviour, bool> filter)
		{
			return s_objects.SelectMany(g => g.m_components.OfType<Behaviour>())
				.Where(b => b.m_awoken && b.enabled && filter(b)).ToList();
		}

		internal static void Send(GameObject go, string message, object arg)
		{
			foreach(MonoBehaviour b in go.m_components.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
		}

		/// <summary>Calls a message by name, private and inherited ones too, with or without its one parameter.</summary>
		internal static void Send(Component target, string message, object arg)
		{
			if(target.m_destroyed) return;
			(Type, string) key = (target.GetType(), message);
			if(!s_methods.TryGetValue(key, out MethodInfo m))
			{
				for(Type t = target.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
				s_methods[key] = m;
			}
			if(m != null)
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}
	}
}
