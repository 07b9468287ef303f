// Stand-in for Unity's engine (UnityEngine): Resources; the game's assets are not in the repository, so a prefab or data asset loads as null and art as a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_placeholders = new Dictionary<string, Object>();

		internal static void ResetCache()
		{
			s_placeholders.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			return Placeholder(path, systemTypeInstance);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation operation = new AsyncOperation();
			operation.Complete();
			return operation;
		}

		// A blank stand-in for absent art (textures, sprites, materials, sounds, shaders, fonts) of the type asked
		// for; null for prefabs, scenes and data (GameObject, components, TextAsset, ScriptableObject) and untyped loads.
		internal static Object Placeholder(string path, Type type)
		{
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)
				|| type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type)
				|| type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
				return null;
			string key = type.FullName + "|" + path;
			Object asset;
			if (s_placeholders.TryGetValue(key, out asset) && !asset.m_destroyed)
				return asset;
			try
			{
				asset = (Object)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				return null;
			}
			int slash = path.LastIndexOf('/');
			asset.m_name = slash < 0 ? path : path.Substring(slash + 1);
			s_placeholders[key] = asset;
			return asset;
		}
	}
}
