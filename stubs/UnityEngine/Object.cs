// Stand-in for Unity's engine (UnityEngine): Object, the base of everything the engine owns.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextInstanceId;

		internal int m_instanceId;
		internal string m_name = "";
		internal bool m_destroyed;

		public Object()
		{
			m_instanceId = NextInstanceId();
		}

		internal static int NextInstanceId()
		{
			return ++s_nextInstanceId;
		}

		public string name
		{
			get
			{
				Component component = this as Component;
				if (component != null && component.m_gameObject != null)
					return component.m_gameObject.m_name;
				return m_name;
			}
			set
			{
				Component component = this as Component;
				if (component != null && component.m_gameObject != null)
					component.m_gameObject.m_name = value;
				else
					m_name = value;
			}
		}

		public override int GetHashCode()
		{
			return m_instanceId;
		}

		public override bool Equals(object other)
		{
			Object obj = other as Object;
			if (obj == null && other != null && !(other is Object))
				return false;
			return CompareBaseObjects(this, obj);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.m_destroyed;
		}

		static bool CompareBaseObjects(Object a, Object b)
		{
			bool aAlive = IsAlive(a);
			bool bAlive = IsAlive(b);
			if (!aAlive && !bAlive)
				return true;
			if (!aAlive || !bAlive)
				return false;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object x, Object y)
		{
			return CompareBaseObjects(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !CompareBaseObjects(x, y);
		}

		public static implicit operator bool(Object exists)
		{
			return IsAlive(exists);
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Instantiate(original, null, false, Vector3.zero, Quaternion.identity, false);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Engine.Instantiate(original, parent, false, Vector3.zero, Quaternion.identity, false);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, null, false, position, rotation, true);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Engine.DestroyLater(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.DestroyLater(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Engine.DestroyLater(obj, 0f);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			SceneManagement.SceneManager.DontDestroyOnLoad(target);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object found in Engine.FindObjects(type))
				return found;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> result = new List<T>();
			foreach (Object found in Engine.FindObjects(typeof(T)))
				result.Add((T)found);
			return result.ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return new List<Object>(Engine.FindObjects(type)).ToArray();
		}
	}
}
