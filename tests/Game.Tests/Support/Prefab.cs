using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// Builds a screen's object the way its prefab would carry it (prefabs are editor assets and load as
	/// null here): the component on a new object, and for each inspector field still unset a child named
	/// after the field carrying what it names (six levels deep); arrays start empty. A popup gets a short
	/// open and close tween.
	/// </summary>
	public static class Prefab
	{
		/// <summary>T built inactive (so Awake waits for the fields), wire setting what the test wants first; active switches it on.</summary>
		public static T Make<T>(Transform parent = null, bool active = false, Action<T> wire = null) where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			if (parent != null)
				go.transform.SetParent(parent, false);
			T made = go.AddComponent<T>();
			if (wire != null)
				wire(made);
			Fill(made, 6);
			PopupBase popup = made as PopupBase;
			if (popup != null)
			{
				popup.tweenOpen = new UITweener[] { Tween(popup, "OpenTween") };
				popup.tweenClose = new UITweener[] { Tween(popup, "CloseTween") };
			}
			if (active)
				go.SetActive(true);
			return made;
		}

		/// <summary>A popup built like its prefab and woken as if the popup manager had opened it; set sets its fields first.</summary>
		public static T Popup<T>(Action<T> set = null) where T : PopupBase
		{
			T popup = Make<T>();
			popup.popupBaseData = new PopupData(true, 0, typeof(T).Name, null);
			if (set != null)
				set(popup);
			popup.gameObject.SetActive(true);
			return popup;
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

		public static void Fill(Component component, int depth)
		{
			for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
						continue;
					if (field.IsInitOnly || field.IsDefined(typeof(HideInInspector), false) || field.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					object value = field.GetValue(component);
					if (value is UnityEngine.Object ? (UnityEngine.Object)value != null : value != null)
						continue;
					Type type = Concrete(field.FieldType);
					if (type.IsArray)
						field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
					else if (!typeof(UnityEngine.Object).IsAssignableFrom(type) && type.IsClass && type != typeof(string) && type.GetConstructor(Type.EmptyTypes) != null
						&& (type.IsDefined(typeof(SerializableAttribute), false) || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))))
						field.SetValue(component, Activator.CreateInstance(type));
					else if (type == typeof(GameObject))
						field.SetValue(component, Child(component, field.Name));
					else if (type == typeof(Transform))
						field.SetValue(component, Child(component, field.Name).transform);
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

		// The plain kind of an engine type that a field names only in the abstract.
		static Type Concrete(Type type)
		{
			return type == typeof(Collider2D) ? typeof(BoxCollider2D) : type;
		}

		// A grid clears every child but its cell prefab, so what a grid refers to sits beside it.
		static GameObject Child(Component owner, string name)
		{
			GameObject go = new GameObject(name);
			Transform holder = owner is GridBase && owner.transform.parent != null ? owner.transform.parent : owner.transform;
			go.transform.SetParent(holder, false);
			return go;
		}

		/// <summary>An ObjectSelector's choices: one child per state, holding the given component (none for null).</summary>
		public static void Choices(ObjectSelector selector, params Type[] components)
		{
			selector.Objs.Clear();
			for (int i = 0; i < components.Length; i++)
			{
				GameObject go = new GameObject("choice" + i);
				go.transform.SetParent(selector.transform, false);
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
			T cell = Make<T>(grid.transform, false, wire);
			grid.cellPrefab = cell;
			return cell;
		}

		/// <summary>The managers the Bootstrap scene holds, with their inspector references, kept across scene loads.</summary>
		public static void SceneManagers()
		{
			foreach (Component manager in new Component[] { Make<mfSceneManager>(null, true), Make<SoundManager>(null, true), Make<Option>(null, true) })
				UnityEngine.Object.DontDestroyOnLoad(manager.gameObject);
		}

		/// <summary>The message box: its selector holds one layout per InfoPopupType.</summary>
		public static InfoPopup InfoPopup()
		{
			InfoPopup popup = Make<InfoPopup>();
			Choices(popup.selector, Enum.GetValues(typeof(DefsEnum.InfoPopupType)).Length);
			return popup;
		}
	}
}
