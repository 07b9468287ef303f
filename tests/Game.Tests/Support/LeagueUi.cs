using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MasterData;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// The screens' parts as their prefabs would hold them, and the popup layer with a blank popup
	/// for every popup prefab the test didn't build.
	/// </summary>
	public sealed class LeagueUi : IDisposable
	{
		readonly List<PopupBase> templates = new List<PopupBase>();
		public readonly PopupManager Manager;
		public readonly GameObject Indicator;

		public LeagueUi()
		{
			EventMessenger<PopupData>.AddListener("POPUPMGR_POP", AddBlankTemplate);
			Build<mfSceneManager>();
			GameObject go = new GameObject("PopupManager");
			go.SetActive(false);
			Manager = go.AddComponent<PopupManager>();
			Manager.popupUIRoot = new GameObject("PopupRoot").AddComponent<UIRoot>();
			Manager.popupParent = go.transform;
			Manager.loadingIndicator = Build<LoadingIndicator>(go.transform);
			Indicator = Manager.loadingIndicator.gameObject;
			Indicator.SetActive(false);
			Manager.basePopupList = new PopupBase[0];
			go.SetActive(true);
		}

		/// <summary>Registers the built popup T as the prefab PopupManager opens for its name.</summary>
		public T Popup<T>() where T : PopupBase
		{
			T popup = Build<T>(null, false);
			popup.name = typeof(T).Name;
			Add(popup);
			return popup;
		}

		public PopupBase Opened(string id)
		{
			return Manager.openedList.LastOrDefault(p => p.popupBaseData.id == id);
		}

		public T Opened<T>() where T : PopupBase
		{
			return Opened(typeof(T).Name) as T;
		}

		public object DataOf(string id)
		{
			PopupBase popup = Opened(id);
			return popup == null ? null : popup.popupBaseData.data;
		}

		public InfoPopupData Info()
		{
			return DataOf("InfoPopup") as InfoPopupData;
		}

		public InfoPopupData Info(string text)
		{
			return Manager.openedList.Select(p => p.popupBaseData.data as InfoPopupData).LastOrDefault(d => d != null && d.infoText == text);
		}

		void AddBlankTemplate(PopupData data)
		{
			if (data == null || templates.Exists(t => t.name == data.id))
				return;
			GameObject go = new GameObject(data.id);
			go.SetActive(false);
			PopupBase blank = go.AddComponent<PopupBase>();
			blank.tweenOpen = new UITweener[0];
			blank.tweenClose = new UITweener[0];
			Add(blank);
		}

		void Add(PopupBase template)
		{
			templates.Add(template);
			Manager.basePopupList = templates.ToArray();
		}

		public void Dispose()
		{
			EventMessenger<PopupData>.RemoveListener("POPUPMGR_POP", AddBlankTemplate);
		}

		/// <summary>
		/// T on a new object, with every unset inspector field of an engine type filled by a child
		/// object holding that component (six levels deep), as a prefab would have them wired.
		/// </summary>
		public static T Build<T>(Transform parent = null, bool active = true, Action<T> wire = null) where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			if (parent != null)
				go.transform.parent = parent;
			T component = go.AddComponent<T>();
			if (wire != null)
				wire(component);
			Fill(component, 6);
			if (active)
				go.SetActive(true);
			return component;
		}

		public static void Fill(Component component, int depth)
		{
			for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
						continue;
					if (field.IsDefined(typeof(HideInInspector), false) || field.IsInitOnly)
						continue;
					object value = field.GetValue(component);
					Type type = field.FieldType;
					if (type.IsArray)
					{
						if (value == null)
							field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
						continue;
					}
					if (value is UnityEngine.Object && (UnityEngine.Object)value != null)
						continue;
					if (value == null && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.IsClass && type != typeof(string)
						&& (type.IsDefined(typeof(SerializableAttribute), false) || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
						&& type.GetConstructor(Type.EmptyTypes) != null)
					{
						field.SetValue(component, Activator.CreateInstance(type));
						continue;
					}
					if (type == typeof(GameObject))
					{
						field.SetValue(component, Child(component, field.Name));
					}
					else if (type == typeof(Transform))
					{
						field.SetValue(component, Child(component, field.Name).transform);
					}
					else if (depth > 0 && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters)
					{
						Component child = Child(component, field.Name).AddComponent(type);
						field.SetValue(component, child);
						if (child != null)
							Fill(child, depth - 1);
					}
				}
			}
		}

		static GameObject Child(Component owner, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = owner.transform;
			return go;
		}

		/// <summary>An ObjectSelector's choices: one child per state, holding the given component (none for null).</summary>
		public static void Choices(ObjectSelector selector, params Type[] components)
		{
			selector.Objs.Clear();
			for (int i = 0; i < components.Length; i++)
			{
				GameObject go = Child(selector, "choice" + i);
				if (components[i] != null)
					Fill(go.AddComponent(components[i]), 2);
				selector.Objs.Add(go);
			}
		}

		public static void Choices(ObjectSelector selector, int count)
		{
			Choices(selector, new Type[count]);
		}

		/// <summary>A grid's cell prefab: an inactive child of the grid holding the cell built like a prefab.</summary>
		public static T Cells<T>(GridBase grid, Action<T> wire = null) where T : GridCellBase
		{
			T cell = Build<T>(grid.transform, false, wire);
			grid.cellPrefab = cell;
			return cell;
		}

		/// <summary>An empty master table, as after a load with no rows; tests add the rows they need.</summary>
		public static MasterTable EmptyMaster()
		{
			MasterTable table = new MasterTable();
			foreach (FieldInfo field in typeof(MasterTable).GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (field.FieldType.IsArray)
					field.SetValue(table, Array.CreateInstance(field.FieldType.GetElementType(), 0));
			}
			MasterTable.Instance = table;
			return table;
		}

		/// <summary>Runs frames until every request sent has had its reply handled, then the given frames more.</summary>
		public static void Settle(int frames = 10)
		{
			FieldInfo packets = typeof(WASClient).GetField("_packets", BindingFlags.Instance | BindingFlags.NonPublic);
			Game.RunUntil(() => ((IDictionary)packets.GetValue(Singleton.Singleton<WASClient>.Instance)).Count == 0);
			Game.Frames(frames);
		}

		/// <summary>An asset as its bundle would give it, for the prefabs a screen loads by name.</summary>
		public static void Asset(string bundle, string name, UnityEngine.Object asset)
		{
			Singleton.Singleton<AssetPool>.Instance.AddLoadedAsset(new LoadedAssetKey(bundle, name), asset, LoadedAssetType.Prefab);
		}

		/// <summary>The ad manager as the scene holds it: the ad network's controller, which has no ad to show.</summary>
		public static ADManager NoAds()
		{
			ADManager ads = ADManager.Instance;
			ads.Ads = new List<AdControllerBase> { Build<AdMobController>(ads.transform) };
			return ads;
		}

		public static MasterRewardTableRows Rewards { get { return new MasterRewardTableRows(); } }

		public static string ServerTime(DateTime time)
		{
			return time.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	/// <summary>Reward display rows of the master table, each with a name and a kind.</summary>
	public sealed class MasterRewardTableRows
	{
		readonly List<MasterRewardTable> rows = new List<MasterRewardTable>();

		public MasterRewardTableRows Add(DefsReward.RewardType type1, uint type2, string ui = "Common", uint grade = 1)
		{
			rows.Add(new MasterRewardTable { Type1 = (uint)type1, Type2 = type2, RewardUIType = ui, RewardGrade = grade, Name_Local = type1 + "_" + type2, Icon_Rtexture = "icon" });
			return this;
		}

		public void Into(MasterTable master)
		{
			master.master_reward_type = rows.ToArray();
		}
	}
}
