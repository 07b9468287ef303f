// Stand-in for Unity's engine (UnityEngine): GameObject, a node of the scene holding components and a Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal int m_layer;
		internal string m_tag = "Untagged";
		internal int m_scene;

		public GameObject()
			: this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			m_name = name;
			Engine.Register(this);
			m_transform = new Transform();
			AttachComponent(m_transform);
		}

		internal GameObject(string name, bool clone)
		{
			m_name = name;
			Engine.Register(this);
		}

		internal void AttachComponent(Component component)
		{
			component.m_gameObject = this;
			m_components.Add(component);
			Transform t = component as Transform;
			if (t != null)
				m_transform = t;
			Engine.Register(component);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public int layer
		{
			get { return m_layer; }
			set { m_layer = value; }
		}

		public string tag
		{
			get { return m_tag; }
			// Any string is accepted as a tag here, unlike Unity, which rejects a tag that is not
			// defined in the tag list.
			set { m_tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return m_tag == tag;
		}

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_activeSelf || m_destroyed)
					return false;
				Transform parent = m_transform.m_parent;
				return parent == null || parent.m_gameObject.activeInHierarchy;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value || m_destroyed)
				return;
			m_activeSelf = value;
			Engine.SyncActivation(this, true);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
			{
				if (c is T && !c.m_destroyed)
					return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in m_components)
			{
				if (c is T && !c.m_destroyed)
					result.Add((T)(object)c);
			}
			return result.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (Component c in Engine.ComponentsInChildren(this, typeof(T), includeInactive))
				return (T)(object)c;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> result = new List<T>();
			foreach (Component c in Engine.ComponentsInChildren(this, typeof(T), includeInactive))
				result.Add((T)(object)c);
			return result.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return new List<Component>(Engine.ComponentsInChildren(this, type, includeInactive)).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
			{
				if (!t.m_gameObject.activeInHierarchy)
					continue;
				T found = t.m_gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, value, true, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, null, false, options);
		}

		public static GameObject Find(string name)
		{
			return Engine.FindGameObject(name);
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
		/// a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> result = new List<GameObject>();
			foreach (GameObject go in Engine.LiveGameObjects())
			{
				if (go.m_tag == tag && go.activeInHierarchy)
					result.Add(go);
			}
			return result.ToArray();
		}
	}
}
