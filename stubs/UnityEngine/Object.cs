// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only what the game, its plugins and the host call. World.cs runs their messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool m_destroyed;

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_destroyed;
			bool bNull = (object)b == null || b.m_destroyed;
			if(aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			return World.Clone(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return World.Clone(original, t => { t.position = position; t.rotation = rotation; });
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			World.s_destroyQueue.Add(obj);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Marks the object that holds the target whether it is a root or a child, unlike
			// Unity, which keeps only root objects and warns for others.
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.m_keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool m_keep, m_prefab;
		internal List<Component> m_components = new List<Component>();
		private Transform m_transform;

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.gameObject = this;
			m_components.Add(m_transform);
			World.s_objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		/// <summary>Nothing here deactivates an object.</summary>
		public bool activeSelf { get { return true; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>The component wakes at once, unless its scene is still being built.</summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			m_components.Add(c);
			if(!World.s_building && !m_prefab) World.Wake(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach(Component c in m_components)
				if(c is T t) return t;
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			World.Send(this, methodName, null);
		}

		/// <summary>The first object with that tag, in creation order.</summary>
		public static GameObject FindWithTag(string tag)
		{
			// Any tag string is accepted here, and a tag that no object has gives null, unlike
			// Unity, which throws for a tag not defined in its tag list.
			return World.s_objects.Find(go => go.tag == tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool m_enabled = true;
		internal bool m_awoken, m_started;

		/// <summary>Sends OnEnable or OnDisable when it changes on an awake object.</summary>
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if(m_enabled == value) return;
				m_enabled = value;
				if(m_awoken) World.Send(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine up to its first yield now, then each frame as its waits allow.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			World.s_coroutines.Add(c);
			World.Advance(c);
			return c;
		}
	}

	public class Transform : Component
	{
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		/// <summary>Keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if(m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if(value != null) value.m_children.Add(this);
				position = p;
				rotation = r;
				m_localScale = value == null ? s : Vector3.Scale(s, Vector3.Inverse(value.lossyScale));
			}
		}

		public void Rotate(float x, float y, float z)
		{
			m_localRotation = m_localRotation * Quaternion.Euler(x, y, z);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		/// <summary>A direct child by name.</summary>
		public Transform Find(string name)
		{
			return m_children.Find(t => t.gameObject.name == name);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return m_parent == null ? local : m_parent.TransformPoint(local);
		}

		public Vector3 TransformPoint(float x, float y, float z)
		{
			return TransformPoint(new Vector3(x, y, z));
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if(m_parent != null) p = m_parent.InverseTransformPoint(p);
			return Vector3.Scale(Vector3.Inverse(m_localScale), Quaternion.Inverse(m_localRotation) * (p - m_localPosition));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped here, unlike Unity's RangeAttribute, which keeps them as min and
		/// max.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
