using UnityEngine;

namespace Singleton
{
	/// <summary>
	/// One live T per game. Instance finds the T already in the scene, or makes a GameObject named
	/// after T with the component on it and keeps that object across scene loads; the object also
	/// carries DontDestroyOnLoad, so a full restart sweeps it away like the scene-placed managers.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<T>();
					if (_instance == null)
					{
						GameObject go = new GameObject(typeof(T).Name);
						DontDestroyOnLoad(go);
						go.AddComponent<global::DontDestroyOnLoad>();
						_instance = go.AddComponent<T>();
					}
				}
				return _instance;
			}
		}

		public static T it
		{
			get { return Instance; }
		}

		/// <summary>
		/// Subclasses that override this call base.OnDestroy, so the next Instance finds or makes a
		/// new one.
		/// </summary>
		public virtual void OnDestroy()
		{
			if (_instance == this)
			{
				_instance = null;
			}
		}
	}
}

/// <summary>
/// The same singleton for files that name Singleton&lt;T&gt; without a using of the Singleton
/// namespace; Instance is the one of Singleton.Singleton&lt;T&gt;.
/// </summary>
public class Singleton<T> : Singleton.Singleton<T> where T : MonoBehaviour
{
}
