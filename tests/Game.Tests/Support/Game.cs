using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// Plays the engine's part for a test: a clean world, and frames until something happens.
	/// </summary>
	public static class Game
	{
		static readonly List<KeyValuePair<FieldInfo, object>> s_statics = new List<KeyValuePair<FieldInfo, object>>();
		static readonly List<KeyValuePair<ICollection, object[]>> s_collections = new List<KeyValuePair<ICollection, object[]>>();

		/// <summary>
		/// Before any test: this run gets a temp folder of its own (Application.persistentDataPath lies in
		/// it), and every static field of the game and of the stand-ins is noted as the process starts.
		/// </summary>
		[ModuleInitializer]
		internal static void Start()
		{
			string home = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
			Directory.CreateDirectory(home);
			Environment.SetEnvironmentVariable("TMPDIR", home);
			AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
			{
				try
				{
					Directory.Delete(home, true);
				}
				catch (IOException)
				{
				}
			};
			foreach (Type type in TypesWithState())
			{
				try
				{
					RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				}
				catch (TypeInitializationException)
				{
					continue;
				}
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsLiteral)
						continue;
					object value = field.GetValue(null);
					if (!field.IsInitOnly)
						s_statics.Add(new KeyValuePair<FieldInfo, object>(field, value));
					if ((value is IList && !(value is Array)) || value is IDictionary)
						s_collections.Add(new KeyValuePair<ICollection, object[]>((ICollection)value, Contents((ICollection)value)));
				}
			}
		}

		/// <summary>
		/// A clean world as at the start of the run: no objects, time 0, the game's and the stand-ins'
		/// statics as they were (singletons, listeners of EventMessenger and RadioStation, MasterTable,
		/// caches, the stand-in servers), no UDW setting, no PlayerPrefs and no saved files.
		/// </summary>
		public static void Reset()
		{
			Engine.Reset();
			LocalHttpServer.CloseAll();
			Environment.SetEnvironmentVariable(BuildManager.UDWAddressVariable, null);
			foreach (KeyValuePair<FieldInfo, object> field in s_statics)
				field.Key.SetValue(null, field.Value);
			foreach (KeyValuePair<ICollection, object[]> collection in s_collections)
				Refill(collection.Key, collection.Value);
			RadioStation.OnPopupBack.Clear();
			PlayerPrefs.DeleteAll();
			foreach (string folder in new[] { Application.persistentDataPath, Application.temporaryCachePath })
			{
				foreach (string path in Directory.GetDirectories(folder))
					Directory.Delete(path, true);
				foreach (string path in Directory.GetFiles(folder))
					File.Delete(path);
			}
		}

		// The types of the game and the stand-ins, with each generic one as the code uses it
		// (Singleton<CEO>, EventMessenger<PopupData>, ...); the engine's own world and scenes reset themselves.
		static IEnumerable<Type> TypesWithState()
		{
			Assembly[] assemblies = { typeof(MasterTable).Assembly, typeof(UILabel).Assembly };
			HashSet<Type> types = new HashSet<Type>();
			foreach (Assembly assembly in assemblies)
			{
				foreach (Type type in assembly.GetTypes())
				{
					if (!type.ContainsGenericParameters && type.Namespace != "UnityEngine" && type.Namespace != "UnityEngine.SceneManagement")
						types.Add(type);
				}
			}
			foreach (Module module in new[] { typeof(MasterTable).Module, typeof(Game).Module })
			{
				for (int row = 1; ; row++)
				{
					Type type;
					try
					{
						type = module.ResolveType(0x1B000000 | row);
					}
					catch (ArgumentOutOfRangeException)
					{
						break;
					}
					catch (ArgumentException)
					{
						continue;
					}
					for (; type != null; type = type.BaseType)
					{
						if (type.IsConstructedGenericType && !type.ContainsGenericParameters && Array.IndexOf(assemblies, type.GetGenericTypeDefinition().Assembly) >= 0)
							types.Add(type);
					}
				}
			}
			return types;
		}

		static object[] Contents(ICollection collection)
		{
			object[] items = new object[collection.Count];
			if (collection is IDictionary)
			{
				int i = 0;
				foreach (DictionaryEntry entry in (IDictionary)collection)
					items[i++] = entry;
			}
			else
				collection.CopyTo(items, 0);
			return items;
		}

		static void Refill(ICollection collection, object[] items)
		{
			IDictionary dictionary = collection as IDictionary;
			if (dictionary != null)
			{
				dictionary.Clear();
				foreach (DictionaryEntry entry in items)
					dictionary.Add(entry.Key, entry.Value);
				return;
			}
			IList list = (IList)collection;
			list.Clear();
			foreach (object item in items)
				list.Add(item);
		}

		/// <summary>Master data as a load of tables with no rows leaves it; a test adds the rows it needs.</summary>
		public static MasterTable EmptyMasterTable()
		{
			MasterTable table = new MasterTable();
			foreach (FieldInfo field in typeof(MasterTable).GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (field.FieldType.IsArray)
					field.SetValue(table, Array.CreateInstance(field.FieldType.GetElementType(), 0));
			}
			MasterTable.Instance = table;
			MasterTableClassified.Instance.Classify();
			return table;
		}

		/// <summary>True when every web API packet made so far has had its reply handled.</summary>
		public static bool WasIdle()
		{
			return ((IDictionary)typeof(WASClient).GetField("_packets", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Singleton.Singleton<WASClient>.Instance)).Count == 0;
		}

		/// <summary>Runs frames until every web API request sent has had its reply handled, then the given frames more.</summary>
		public static void Settle(int frames = 10)
		{
			RunUntil(WasIdle);
			Frames(frames);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Engine.Step();
		}

		/// <summary>
		/// Steps frames until the condition holds; real HTTP replies arrive between frames, so each
		/// frame leaves the network a moment.
		/// </summary>
		public static void RunUntil(Func<bool> condition, int maxFrames = 900)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition())
					return;
				Engine.Step();
				Thread.Sleep(1);
			}
			if (!condition())
				throw new TimeoutException("condition not met after " + maxFrames + " frames");
		}
	}
}
