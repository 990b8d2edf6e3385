// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour. No engine runs here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything the engine owns; a destroyed object compares equal to null.
	/// </summary>
	public class Object
	{
		[NonSerialized]
		internal bool m_Destroyed;
		string m_Name;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }
		public static bool operator ==(Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Host.s_Doomed.Add(obj); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
		/// <summary>
		/// This stub does nothing here. In Unity, this call keeps the object alive when a new scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in GameObject.s_All.ToArray())
				if (go.inScene && go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (c is T) return c as T;
			return null;
		}

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is Material) return new Material((Material)original);
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			foreach (var pair in map)
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			Host.Refresh(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name + (map.Count == 0 ? "(Clone)" : "")) { m_Active = source.m_Active, tag = source.tag, layer = source.layer };
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.m_Components.Skip(1))
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in source.transform)
				CloneTree(child.gameObject, map).transform.Attach(copy.transform);
			return copy;
		}

		// Engine types copy their whole state; scripts copy what Unity serializes (public or [SerializeField]).
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
					object value = f.GetValue(from);
					Object o = value as Object;
					var array = value as Array;
					if (o != null && map.ContainsKey(o)) value = map[o];
					else if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
					{
						array = (Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
						{
							o = array.GetValue(i) as Object;
							if (o != null && map.ContainsKey(o)) array.SetValue(map[o], i);
						}
						value = array;
					}
					f.SetValue(to, value);
				}
			}
		}
	}

	/// <summary>
	/// An object in the scene (or, under Host.Prefab, outside it) holding a Transform and components.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_All = new List<GameObject>();
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		internal bool m_Prefab;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			s_All.Add(this);
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		internal bool inScene
		{
			get
			{
				Transform t = transform;
				while (t.parent) t = t.parent;
				return !m_Destroyed && !t.gameObject.m_Prefab;
			}
		}

		public static GameObject Find(string name)
		{
			return s_All.FirstOrDefault(g => g.name == name && g.inScene && g.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			Host.Refresh(this);
		}

		internal Component Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return m_Components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// This stub also searches inactive children. Unity skips inactive objects unless told to
		/// include them.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform)
				found = found ?? child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!r.m_Type.IsAbstract && !m_Components.Any(r.m_Type.IsInstanceOfType)) AddComponent(r.m_Type);
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			Host.Refresh(this, false);
			return c;
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (MonoBehaviour mb in m_Components.OfType<MonoBehaviour>().ToArray())
				found |= Host.Call(mb, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object
	{
		[NonSerialized]
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessage(methodName, value, options); }
	}

	/// <summary>
	/// A component that can be enabled and disabled.
	/// </summary>
	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Host.Refresh(gameObject, false);
			}
		}
	}

	/// <summary>
	/// Base of the scripts: the host sends them their messages by name.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized]
		internal bool m_Awake, m_Live, m_Started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { m_Owner = this, m_Routine = routine };
			Host.s_Routines.Add(c);
			c.Next();
			return c;
		}
	}

	/// <summary>
	/// A running coroutine: resumes a frame later, or once its WaitForSeconds has passed in scaled time.
	/// </summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal int m_Frame;
		internal float m_Until;

		internal void Next()
		{
			m_Frame = Time.frameCount;
			if (!m_Routine.MoveNext()) Host.s_Routines.Remove(this);
			var wait = m_Routine.Current as WaitForSeconds;
			m_Until = wait == null ? 0f : Time.time + wait.m_Seconds;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type;
		public RequireComponent(Type type) { m_Type = type; }
	}

	public class PropertyAttribute : Attribute { }

	public sealed class RangeAttribute : PropertyAttribute
	{
		/// <summary>
		/// This stub drops min and max. Unity's RangeAttribute keeps them as public fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class FormerlySerializedAs : Attribute
	{
		/// <summary>
		/// This stub drops oldName. Unity's attribute keeps it as a property.
		/// </summary>
		public FormerlySerializedAs(string oldName) { }
	}
}
