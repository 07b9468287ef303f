/*
 * Saves objects by binary serialization and text by plain file writes, each under a name that maps
 * to a file in the GameData folder of the persistent data path. Object and text data share one set
 * of names and one in-memory cache, so a name should hold only one kind. Loads check the cache
 * before the disk. Deserialization goes through GameDataBinder, which refuses types outside its
 * allow list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Local game data: serialized objects and text files under the persistent data folder. Data
/// loaded or saved with useCache is also kept in memory until ClearCache.
/// </summary>
public static class GameDataManager
{
	const string gameDataFolder = "GameData";
	const string errorLogFile = "ErrorLog.txt";

	static Dictionary<string, object> _cache = new Dictionary<string, object>();

	public static string GetRootDirectory(bool persistent)
	{
		return persistent ? Application.persistentDataPath : Application.temporaryCachePath;
	}

	public static void CheckAndCreateDirectory(string path)
	{
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
	}

	static string _GetGameDataPath(string name)
	{
		string root = string.Format("{0}/{1}", GetRootDirectory(true), gameDataFolder);
		// This runs on every call, so the folder is created again even after DeleteAllLocalData
		// removed it.
		CheckAndCreateDirectory(root);
		return string.Format("{0}/{1}", root, name);
	}

#region Objects
	public static void SaveData(string path, object data)
	{
		using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
		{
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Serialize(stream, data);
		}
	}

	public static object LoadData(string path, object defaultValue)
	{
		if (!File.Exists(path))
		{
			return defaultValue;
		}

		using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
		{
			BinaryFormatter formatter = new BinaryFormatter();
			// Every type named in the stream is checked by GameDataBinder; a single refused type
			// throws SerializationException and stops the whole load.
			formatter.Binder = new GameDataBinder();
			return formatter.Deserialize(stream);
		}
	}

	public static void SaveGameData(string name, object data, bool useCache = true)
	{
		SaveData(_GetGameDataPath(name), data);

		if (useCache)
		{
			_cache[name] = data;
		}
		else
		{
			// Dropping the old entry keeps a later cached load from returning data older than the
			// file just written.
			_cache.Remove(name);
		}
	}

	public static void SaveGameData(MafiaGameDataType type, object data)
	{
		SaveGameData(type.ToString(), data);
	}

	/// <summary>
	/// A missing or unreadable file gives defaultValue.
	/// </summary>
	public static object LoadGameData(string name, bool useCache = true, object defaultValue = null)
	{
		object data;
		if (useCache && _cache.TryGetValue(name, out data))
		{
			// A hit returns the very object that was stored, so changing it changes what later
			// loads see, even without a save.
			return data;
		}

		try
		{
			data = LoadData(_GetGameDataPath(name), null);
		}
		catch (Exception e)
		{
			MafiaDebug.Debug.LogError(string.Format("GameDataManager LoadGameData {0} : {1}", name, e.Message));
			data = null;
		}

		if (data == null)
		{
			// Null results are not cached, so the next call reads the disk again.
			return defaultValue;
		}

		if (useCache)
		{
			_cache[name] = data;
		}
		return data;
	}

	public static object LoadGameData(MafiaGameDataType type)
	{
		return LoadGameData(type.ToString());
	}

	public static T LoadGameData<T>(string name, bool useCache = true)
	{
		object data = LoadGameData(name, useCache);
		// A stored value of another type gives default(T); for example, asking for string[] when a
		// uint[] was saved gives null.
		return data is T ? (T)data : default(T);
	}

	public static T LoadGameData<T>(MafiaGameDataType type)
	{
		return LoadGameData<T>(type.ToString());
	}

	/// <summary>
	/// Adds the ids to the saved list of that name; ids already in it are not added twice.
	/// </summary>
	public static void AddSavedNewData(string name, uint[] datas)
	{
		if (datas == null || datas.Length == 0)
		{
			return;
		}

		List<uint> saved = new List<uint>();
		uint[] loaded = LoadGameData(name) as uint[];
		if (loaded != null)
		{
			saved.AddRange(loaded);
		}

		for (int i = 0; i < datas.Length; ++i)
		{
			// Checking against the growing list also drops repeats inside datas: saved {3, 5} plus
			// {5, 7, 7} is saved as {3, 5, 7}.
			if (!saved.Contains(datas[i]))
			{
				saved.Add(datas[i]);
			}
		}
		SaveGameData(name, saved.ToArray());
	}

	public static void RemoveData(string name, params uint[] datas)
	{
		uint[] loaded = LoadGameData(name) as uint[];
		if (loaded == null)
		{
			return;
		}

		List<uint> saved = new List<uint>(loaded);
		saved.RemoveAll(id => Array.IndexOf(datas, id) >= 0);
		// The file is written only when something was removed; removing 9 from {3, 5, 7} leaves it
		// untouched.
		if (saved.Count != loaded.Length)
		{
			SaveGameData(name, saved.ToArray());
		}
	}
#endregion

#region Text
	public static void SaveStringData(string name, string data, bool useCache = true)
	{
		File.WriteAllText(_GetGameDataPath(name), data);

		if (useCache)
		{
			_cache[name] = data;
		}
		else
		{
			_cache.Remove(name);
		}
	}

	public static string LoadStringData(string name, bool useCache = true)
	{
		object cached;
		if (useCache && _cache.TryGetValue(name, out cached))
		{
			// If an object was saved under the same name, this returns null instead of reading the
			// file.
			return cached as string;
		}

		string path = _GetGameDataPath(name);
		if (!File.Exists(path))
		{
			return null;
		}

		string data = File.ReadAllText(path);
		if (useCache)
		{
			_cache[name] = data;
		}
		return data;
	}

	public static void WriteErrorLog(string message)
	{
		// The log sits beside the GameData folder, not inside it, so DeleteAllLocalData leaves it
		// in place.
		string path = string.Format("{0}/{1}", GetRootDirectory(true), errorLogFile);
		File.AppendAllText(path, string.Format("[{0:yyyy-MM-dd HH:mm:ss}] {1}{2}", DateTime.Now, message, Environment.NewLine));
	}
#endregion

	public static void ClearCache()
	{
		_cache.Clear();
	}

	/// <summary>
	/// Deletes every saved game data file. The master data cache is kept.
	/// </summary>
	public static void DeleteAllLocalData()
	{
		_cache.Clear();

		string root = string.Format("{0}/{1}", GetRootDirectory(true), gameDataFolder);
		if (Directory.Exists(root))
		{
			Directory.Delete(root, true);
		}
	}

	/// <summary>
	/// Reads back only the game's own types, primitives, strings and the system collections.
	/// </summary>
	sealed class GameDataBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			// A name that cannot be resolved gives null and is refused the same way as a
			// disallowed type.
			Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
			if (type == null || !_IsAllowed(type))
			{
				throw new SerializationException("Type not allowed: " + typeName);
			}
			return type;
		}

		static bool _IsAllowed(Type type)
		{
			if (type.IsArray)
			{
				// An array is judged by its element type, so int[][] is allowed because int is.
				return _IsAllowed(type.GetElementType());
			}

			if (typeof(Delegate).IsAssignableFrom(type))
			{
				return false;
			}

			if (type.IsGenericType)
			{
				// Every type argument must pass too: List<uint> passes, while a Dictionary whose
				// values are a delegate type fails.
				foreach (Type arg in type.GetGenericArguments())
				{
					if (!_IsAllowed(arg))
					{
						return false;
					}
				}
				type = type.GetGenericTypeDefinition();
			}

			if (type.Assembly == typeof(GameDataManager).Assembly)
			{
				return true;
			}

			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
				|| type == typeof(TimeSpan) || type == typeof(Array))
			{
				return true;
			}

			// Outside the cases above, only the core library's generic collections and Nullable<>
			// pass, so a type such as Hashtable is refused.
			return type.Assembly == typeof(object).Assembly
				&& (type.Namespace == "System.Collections.Generic" || type == typeof(Nullable<>));
		}
	}
}
