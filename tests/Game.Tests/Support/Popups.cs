using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// The popup layer of a test, with the scene's managers (Prefab.SceneManagers): a PopupManager with
	/// its UI root and loading indicator, kept across scene loads. The popups the test built
	/// (Prefab.Make) are its prefabs and open for real; any other popup the game asks for opens as a
	/// blank one. Every popup asked for is recorded with its data.
	/// </summary>
	public sealed class Popups : IDisposable
	{
		public readonly PopupManager Manager;
		public readonly GameObject Indicator;
		/// <summary>Every popup asked to open or to show new data, oldest first.</summary>
		public readonly List<PopupData> Requested = new List<PopupData>();
		readonly List<PopupBase> templates = new List<PopupBase>();

		public Popups(params PopupBase[] prefabs)
		{
			Prefab.SceneManagers();
			GameObject go = new GameObject("PopupManager");
			go.SetActive(false);
			UnityEngine.Object.DontDestroyOnLoad(go);
			Manager = go.AddComponent<PopupManager>();
			Manager.popupUIRoot = new GameObject("UIRoot").AddComponent<UIRoot>();
			Manager.popupUIRoot.transform.SetParent(go.transform, false);
			Manager.popupParent = Manager.popupUIRoot.transform;
			Manager.loadingIndicator = Prefab.Make<LoadingIndicator>(go.transform);
			Indicator = Manager.loadingIndicator.gameObject;
			foreach (PopupBase prefab in prefabs)
				Add(prefab);
			Manager.basePopupList = templates.ToArray();
			EventMessenger<PopupData>.AddListener("POPUPMGR_POP", Record);
			EventMessenger<PopupData>.AddListener("POPUPMGR_UPDATE", Record);
			go.SetActive(true);
		}

		/// <summary>Builds popup T as its prefab and makes it the one the manager opens for its name.</summary>
		public T Popup<T>() where T : PopupBase
		{
			T popup = Prefab.Make<T>();
			Add(popup);
			return popup;
		}

		void Add(PopupBase template)
		{
			if (template.transform.parent == null)
				UnityEngine.Object.DontDestroyOnLoad(template.gameObject);
			templates.RemoveAll(t => t.name == template.name);
			templates.Add(template);
			Manager.basePopupList = templates.ToArray();
		}

		void Record(PopupData data)
		{
			Requested.Add(data);
			if (data == null || templates.Exists(t => t.name == data.id))
				return;
			GameObject go = new GameObject(data.id);
			go.SetActive(false);
			PopupBase blank = go.AddComponent<PopupBase>();
			blank.tweenOpen = new UITweener[0];
			blank.tweenClose = new UITweener[0];
			Add(blank);
		}

		public bool WasRequested(string id)
		{
			return Requested.Any(d => d.id == id);
		}

		public bool WasRequested<T>() where T : PopupBase
		{
			return WasRequested(typeof(T).Name);
		}

		/// <summary>The data of the last popup of that name asked for, as T, or null.</summary>
		public T DataOf<T>(string id) where T : class
		{
			PopupData last = Requested.LastOrDefault(d => d.id == id);
			return last == null ? null : last.data as T;
		}

		public object DataOf(string id)
		{
			return DataOf<object>(id);
		}

		/// <summary>The last message box asked for, or the last one with that text.</summary>
		public InfoPopupData LastInfo
		{
			get { return DataOf<InfoPopupData>("InfoPopup"); }
		}

		public InfoPopupData Info(string text)
		{
			return Requested.Select(d => d.data as InfoPopupData).LastOrDefault(d => d != null && d.infoText == text);
		}

		/// <summary>The texts of the short notices (SimpleInfoPopup) shown so far.</summary>
		public List<string> Notices
		{
			get { return Requested.Where(d => d.id == "SimpleInfoPopup").Select(d => ((SimpleInfoPopupData)d.data).InfoString).ToList(); }
		}

		public string LastNotice
		{
			get { return Notices.LastOrDefault(); }
		}

		/// <summary>The popup of type T on top once it has finished opening (and until it starts closing), or null.</summary>
		public T Opened<T>() where T : PopupBase
		{
			return Manager.openedList.OfType<T>().LastOrDefault(p => p.gameObject.activeInHierarchy && p.Opened && !p.IsClosing);
		}

		/// <summary>The popup of type T on top from the start of its opening until it starts closing, or null.</summary>
		public T Shown<T>() where T : PopupBase
		{
			return Manager.openedList.OfType<T>().LastOrDefault(p => !p.IsClosing);
		}

		/// <summary>The message box, once open, when the last one asked for shows this text.</summary>
		public InfoPopup OpenedInfo(string text)
		{
			return LastInfo != null && LastInfo.infoText == text ? Opened<InfoPopup>() : null;
		}

		public void Dispose()
		{
			EventMessenger<PopupData>.RemoveListener("POPUPMGR_POP", Record);
			EventMessenger<PopupData>.RemoveListener("POPUPMGR_UPDATE", Record);
		}
	}
}
