// Stand-in for Unity's engine (UnityEngine): AssetBundle; a bundle file on disk opens, but its content is editor data the stand-in can't read, so a prefab or data asset in it loads as null and art as a blank placeholder.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		bool m_unloaded;

		AssetBundle()
		{
		}

		public static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			AssetBundle bundle = new AssetBundle();
			bundle.m_name = Path.GetFileName(path);
			return bundle;
		}

		public Object LoadAsset(string name, Type type)
		{
			if (m_unloaded)
				return null;
			return Resources.Placeholder(name, type);
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			m_unloaded = true;
		}
	}
}
