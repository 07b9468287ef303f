using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// A clean game for an armory test: master tables loaded but empty (a test adds the rows it
	/// needs), the web API on this machine, and a popup manager on screen that keeps every popup
	/// the game asks for.
	/// </summary>
	public sealed class ArmoryWorld : IDisposable
	{
		public readonly WasServer Server;
		public readonly List<PopupData> Opened = new List<PopupData>();

		public ArmoryWorld()
		{
			Game.Reset();
			MasterTable.Instance = new MasterTable();
			foreach (FieldInfo field in typeof(MasterTable).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.FieldType.IsArray)
					field.SetValue(MasterTable.Instance, Array.CreateInstance(field.FieldType.GetElementType(), 0));
			}
			MasterTableClassified.Instance.Classify();

			GameObject manager = new GameObject("PopupManager");
			manager.SetActive(false);
			PopupManager popups = manager.AddComponent<PopupManager>();
			popups.popupUIRoot = new GameObject("UIRoot").AddComponent<UIRoot>();
			popups.popupParent = manager.transform;
			popups.basePopupList = new PopupBase[0];
			manager.SetActive(true);

			EventMessenger<PopupData>.AddListener("POPUPMGR_POP", Record);
			Server = new WasServer();
		}

		void Record(PopupData data)
		{
			Opened.Add(data);
		}

		/// <summary>The data of the last popup of this kind the game asked for, or null.</summary>
		public object OpenedData<T>() where T : PopupBase
		{
			PopupData found = Opened.FindLast(p => p.id == typeof(T).Name);
			return found == null ? null : found.data;
		}

		public bool WasOpened<T>() where T : PopupBase
		{
			return Opened.Exists(p => p.id == typeof(T).Name);
		}

		/// <summary>The text of the last one-line notice (SimpleInfoPopup) the game showed.</summary>
		public string LastNotice
		{
			get
			{
				SimpleInfoPopupData data = OpenedData<SimpleInfoPopup>() as SimpleInfoPopupData;
				return data == null ? null : data.InfoString;
			}
		}

		/// <summary>
		/// A UI object as a prefab would hold it: built inactive (so Awake waits for the fields),
		/// under parent when one is given.
		/// </summary>
		public static T Part<T>(Component parent = null) where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			if (parent != null)
				go.transform.parent = parent.transform;
			else
				go.SetActive(false);
			return go.AddComponent<T>();
		}

		/// <summary>A popup built like its prefab: wire sets its fields, then it wakes.</summary>
		public static T Popup<T>(Action<T> wire) where T : PopupBase
		{
			T popup = Part<T>();
			popup.tweenOpen = new UITweener[0];
			popup.tweenClose = new UITweener[0];
			popup.popupBaseData = new PopupData(true, 0, typeof(T).Name, null);
			wire(popup);
			popup.gameObject.SetActive(true);
			return popup;
		}

		/// <summary>A buy button as its prefab holds it: a UIButton with a price label and a currency icon.</summary>
		public static MafiaNewBuyButton BuyButton(Component parent)
		{
			MafiaNewBuyButton button = Part<MafiaNewBuyButton>(parent);
			button.gameObject.AddComponent<UIButton>();
			button.priceLabel = Part<UILabel>(button);
			button.currencyIcon = Part<UITexture>(button);
			return button;
		}

		public void Dispose()
		{
			EventMessenger<PopupData>.RemoveListener("POPUPMGR_POP", Record);
			Server.Dispose();
		}
	}

	static class ArmoryArrays
	{
		public static T[] Concat<T>(this T[] array, params T[] more)
		{
			T[] all = new T[array.Length + more.Length];
			array.CopyTo(all, 0);
			more.CopyTo(all, array.Length);
			return all;
		}
	}
}
