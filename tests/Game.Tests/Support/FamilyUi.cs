using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Singleton;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// Builds a screen object the way its prefab would carry it: an inactive object with the component
	/// (the test activates it), and for each public field of a component or GameObject type that is still
	/// unset and shown in the inspector (hidden ones the game sets at run time), a child object named after
	/// the field carrying that component (three levels deep). Arrays of components start empty.
	/// </summary>
	public static class FamilyUi
	{
		/// <summary>
		/// Game.Reset, then drops a chat manager that a screen's OnDisable made while the last world was
		/// torn down: such a one is in no world, so its Start never runs.
		/// </summary>
		public static void Reset()
		{
			Game.Reset();
			DropLeftover<ChatServerClient>();
			DropLeftover<MAFIA.Chat.ChatManager>();
		}

		static void DropLeftover<T>() where T : MonoBehaviour
		{
			T instance = Singleton<T>.Instance;
			if (UnityEngine.Object.FindObjectOfType<T>() != instance)
				UnityEngine.Object.DestroyImmediate(instance.gameObject);
		}

		public static T Make<T>(Transform parent = null) where T : Component
		{
			T made = (T)Make(typeof(T), typeof(T).Name, null, 3);
			if (parent != null)
				made.transform.SetParent(parent, false);
			PopupBase popup = made as PopupBase;
			if (popup != null)
			{
				popup.tweenOpen = new UITweener[] { Tween(popup, "OpenTween") };
				popup.tweenClose = new UITweener[] { Tween(popup, "CloseTween") };
			}
			return made;
		}

		// A popup opens and closes over a short tween, as its prefab does; the close ends a frame or more later.
		static UITweener Tween(PopupBase popup, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(popup.transform, false);
			TweenAlpha tween = go.AddComponent<TweenAlpha>();
			tween.duration = 0.1f;
			return tween;
		}

		/// <summary>The player as the login left them: account, nickname and, for a family index other than 0, a family with them in it.</summary>
		public static void Player(ulong familyIdx, MAFIA.Family.FamilyGrade grade = MAFIA.Family.FamilyGrade.Member, uint memberCount = 2)
		{
			LocalUserData user = LocalUserData.Instance;
			user.account_idx = 1001;
			user.account = new MasterData.WasObject_Account { account_idx = 1001, user_nickname = "Vito" };
			user.league = new MasterData.WASObjectLeague { account_idx = 1001, user_nickname = "Vito" };
			if (familyIdx == 0)
				return;
			user.family = new MasterData.WASObject_Family { family_idx = familyIdx, family_name = "Corleone", family_member_count = memberCount };
			user.family_member = new[] { new MasterData.WASObject_FamilyMember { family_idx = familyIdx, account_idx = 1001, user_nickname = "Vito", family_member_grade = (uint)grade } };
		}

		/// <summary>The message box: its selector holds one layout object per InfoPopupType.</summary>
		public static InfoPopup InfoPopup()
		{
			InfoPopup popup = Make<InfoPopup>();
			foreach (DefsEnum.InfoPopupType type in Enum.GetValues(typeof(DefsEnum.InfoPopupType)))
			{
				GameObject layout = new GameObject(type.ToString());
				layout.transform.SetParent(popup.selector.transform, false);
				popup.selector.Objs.Add(layout);
			}
			return popup;
		}

		static Component Make(Type type, string name, Transform parent, int depth)
		{
			GameObject go = new GameObject(name);
			if (parent == null)
				go.SetActive(false);
			else
				go.transform.SetParent(parent, false);
			Component component = go.AddComponent(type);
			Fill(component, depth);
			return component;
		}

		// A grid clears every child but its cell prefab, so what a grid refers to sits beside it.
		static Transform Holder(Component component)
		{
			return component is GridBase && component.transform.parent != null ? component.transform.parent : component.transform;
		}

		static void Fill(Component component, int depth)
		{
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				object value = field.GetValue(component);
				if (field.IsInitOnly || (value is UnityEngine.Object ? (UnityEngine.Object)value != null : value != null))
					continue;
				if (field.IsDefined(typeof(HideInInspector), true) || field.IsDefined(typeof(NonSerializedAttribute), true))
					continue;
				Type t = field.FieldType;
				if (t.IsArray && typeof(Component).IsAssignableFrom(t.GetElementType()))
				{
					field.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
				}
				else if (t == typeof(GameObject))
				{
					GameObject child = new GameObject(field.Name);
					child.transform.SetParent(Holder(component), false);
					field.SetValue(component, child);
				}
				else if (depth > 0 && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Transform) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour))
				{
					field.SetValue(component, Make(t, field.Name, Holder(component), depth - 1));
				}
			}
		}
	}

	/// <summary>
	/// The popup manager of a test: popups whose object the test made (FamilyUi.Make) open for real,
	/// and every popup the game asks for is recorded with its data. The scene's options and sound
	/// manager objects are set up as the scene holds them.
	/// </summary>
	public sealed class FamilyScreen : IDisposable
	{
		public readonly PopupManager Manager;
		public readonly List<PopupData> Requested = new List<PopupData>();
		readonly Action<PopupData> _record;

		public FamilyScreen(params PopupBase[] popups)
		{
			GameObject go = new GameObject("PopupManager");
			go.SetActive(false);
			Manager = go.AddComponent<PopupManager>();
			Manager.popupUIRoot = new GameObject("UIRoot").AddComponent<UIRoot>();
			Manager.popupUIRoot.transform.SetParent(go.transform, false);
			Manager.popupParent = Manager.popupUIRoot.transform;
			Manager.basePopupList = popups;
			go.SetActive(true);
			if (UnityEngine.Object.FindObjectOfType<Option>() == null)
			{
				GameObject options = new GameObject("Option");
				options.SetActive(false);
				options.AddComponent<Option>().objectFPS = new GameObject("FPS");
				options.SetActive(true);
			}
			if (Singleton<SoundManager>.Instance.BGM == null)
				Singleton<SoundManager>.Instance.BGM = Singleton<SoundManager>.Instance.gameObject.AddComponent<BGMManager>();
			_record = d => Requested.Add(d);
			EventMessenger<PopupData>.AddListener("POPUPMGR_POP", _record);
		}

		public bool WasRequested(string id)
		{
			return Requested.Any(d => d.id == id);
		}

		public T DataOf<T>(string id) where T : class
		{
			PopupData last = Requested.LastOrDefault(d => d.id == id);
			return last == null ? null : last.data as T;
		}

		public InfoPopupData LastInfo
		{
			get { return DataOf<InfoPopupData>("InfoPopup"); }
		}

		/// <summary>The texts of the short notices (SimpleInfoPopup) shown so far.</summary>
		public List<string> Notices
		{
			get { return Requested.Where(d => d.id == "SimpleInfoPopup").Select(d => ((SimpleInfoPopupData)d.data).InfoString).ToList(); }
		}

		/// <summary>The popup of type T once it has finished opening (and until it starts closing).</summary>
		public T Opened<T>() where T : PopupBase
		{
			return Manager.openedList.OfType<T>().LastOrDefault(p => p.gameObject.activeInHierarchy && p.Opened && !p.IsClosing);
		}

		/// <summary>The message box, once open, when the last one asked for shows this text.</summary>
		public InfoPopup OpenedInfo(string text)
		{
			return LastInfo != null && LastInfo.infoText == text ? Opened<InfoPopup>() : null;
		}

		public void Dispose()
		{
			EventMessenger<PopupData>.RemoveListener("POPUPMGR_POP", _record);
		}
	}
}
