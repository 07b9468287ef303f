// Stand-in for Unity's engine (UnityEngine): Engine, the player loop the host drives (a name only this stand-in has).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal enum Wait
		{
			None,
			NextFrame,
			Seconds,
			EndOfFrame,
			FixedUpdate,
			Coroutine,
			AsyncOperation
		}

		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string methodName;
			public double due;
			public float repeatRate;
			public bool cancelled;
		}

		sealed class DelayedDestroy
		{
			public Object target;
			public double due;
		}

		sealed class Messages
		{
			public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;
		}

		const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<GameObject> s_gameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<DelayedDestroy> s_destroys = new List<DelayedDestroy>();
		static readonly HashSet<MonoBehaviour> s_awaking = new HashSet<MonoBehaviour>(ReferenceEqualityComparer.Instance);
		static readonly Dictionary<Type, Messages> s_messages = new Dictionary<Type, Messages>();
		static int s_tick;
		static bool s_quitSent;

		internal static int s_frameCount;
		internal static double s_time;
		internal static double s_unscaledTime;
		internal static double s_fixedTime;
		internal static float s_deltaTime;
		internal static float s_unscaledDeltaTime;
		internal static bool s_inFixedStep;

		/// <summary>Set by Application.Quit; the host ends its loop when it sees it.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Frames stepped since the last Reset.</summary>
		public static int FrameCount
		{
			get { return s_frameCount; }
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Step()
		{
			// Each Step advances time by a fixed amount: 1/targetFrameRate, or 1/30 s when no rate
			// is set. Unity instead measures real elapsed time, so here a run repeats exactly. For
			// example, a targetFrameRate of 60 gives a step of 0.01667 s, and deltaTime is that
			// step capped at maximumDeltaTime and multiplied by timeScale.
			float step = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f;
			s_frameCount++;
			s_unscaledDeltaTime = step;
			s_unscaledTime += step;
			s_deltaTime = Math.Min(step, Time.maximumDeltaTime) * Time.timeScale;
			s_time += s_deltaTime;

			SceneManager.ProcessLoads();
			RunPendingStarts();

			while (Time.timeScale > 0f && s_fixedTime + Time.fixedDeltaTime <= s_time + 1e-9)
			{
				s_fixedTime += Time.fixedDeltaTime;
				s_inFixedStep = true;
				try
				{
					foreach (MonoBehaviour b in s_behaviours.ToArray())
					{
						if (b.m_onEnableCalled && b.m_startCalled && !b.m_destroyed)
							Send(b, MessagesOf(b).FixedUpdate);
					}
					ResumeCoroutines(Wait.FixedUpdate);
				}
				finally
				{
					s_inFixedStep = false;
				}
				RunPendingStarts();
			}

			foreach (MonoBehaviour b in s_behaviours.ToArray())
			{
				if (b.m_onEnableCalled && b.m_startCalled && !b.m_destroyed)
					Send(b, MessagesOf(b).Update);
			}

			RunInvokes();
			ResumeCoroutines(Wait.NextFrame);
			RunPendingStarts();

			foreach (MonoBehaviour b in s_behaviours.ToArray())
			{
				if (b.m_onEnableCalled && b.m_startCalled && !b.m_destroyed)
					Send(b, MessagesOf(b).LateUpdate);
			}

			ResumeCoroutines(Wait.EndOfFrame);
			RunDestroys();

			if (QuitRequested && !s_quitSent)
			{
				s_quitSent = true;
				// This only sends OnApplicationQuit and saves the preferences, and every object
				// stays alive afterwards. Unity goes on to disable and destroy the scene's objects
				// on quit, so OnDisable and OnDestroy here come only from Reset or an explicit
				// destroy.
				foreach (MonoBehaviour b in s_behaviours.ToArray())
				{
					if (!b.m_destroyed)
						Send(b, MessagesOf(b).OnApplicationQuit);
				}
				PlayerPrefs.SaveIfLoaded();
			}

			s_gameObjects.RemoveAll(go => go.m_destroyed);
			s_behaviours.RemoveAll(b => b.m_destroyed);
			s_coroutines.RemoveAll(c => c.m_done);
			s_invokes.RemoveAll(i => i.cancelled);
		}

		/// <summary>
		/// Destroys every object and clears scenes, time and pending work, so a test starts clean. Objects
		/// that scripts make while the world is torn down (an OnDisable that reads a singleton) are torn
		/// down in the next round; what is still alive after the last round is dropped without messages.
		/// </summary>
		public static void Reset()
		{
			for (int round = 0; round < 10; round++)
			{
				List<GameObject> alive = s_gameObjects.FindAll(go => !go.m_destroyed);
				if (alive.Count == 0)
					break;
				foreach (GameObject go in alive)
				{
					Transform parent = go.m_transform != null ? go.m_transform.m_parent : null;
					if (!go.m_destroyed && (parent == null || parent.m_gameObject.m_destroyed))
						DestroyNow(go);
				}
			}
			foreach (GameObject go in s_gameObjects)
			{
				foreach (Component c in go.m_components)
					c.m_destroyed = true;
				go.m_destroyed = true;
			}
			s_gameObjects.Clear();
			s_behaviours.Clear();
			s_pendingStart.Clear();
			foreach (Coroutine c in s_coroutines)
				c.m_done = true;
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_tick = 0;
			s_frameCount = 0;
			s_time = 0;
			s_unscaledTime = 0;
			s_fixedTime = 0;
			s_deltaTime = 0f;
			s_unscaledDeltaTime = 0f;
			s_inFixedStep = false;
			s_quitSent = false;
			QuitRequested = false;
			Time.ResetSettings();
			Application.ResetSettings();
			SceneManager.ResetScenes();
			Resources.ResetCache();
			Social.ResetSignIn();
		}

		// ---- registry ----

		internal static void Register(GameObject go)
		{
			go.m_scene = SceneManager.ActiveSceneHandle;
			s_gameObjects.Add(go);
		}

		internal static void Register(Component component)
		{
			MonoBehaviour b = component as MonoBehaviour;
			if (b != null)
				s_behaviours.Add(b);
		}

		internal static IEnumerable<GameObject> LiveGameObjects()
		{
			foreach (GameObject go in s_gameObjects.ToArray())
			{
				if (!go.m_destroyed)
					yield return go;
			}
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			bool wantsGameObject = type.IsAssignableFrom(typeof(GameObject));
			foreach (GameObject go in LiveGameObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (wantsGameObject)
					yield return go;
				foreach (Component c in go.m_components.ToArray())
				{
					if (!c.m_destroyed && type.IsInstanceOfType(c))
						yield return c;
				}
			}
		}

		internal static GameObject FindGameObject(string name)
		{
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in LiveGameObjects())
				{
					if (go.m_name == name && go.activeInHierarchy)
						return go;
				}
				return null;
			}
			bool fromRoot = name.StartsWith("/");
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			foreach (GameObject go in LiveGameObjects())
			{
				if (go.m_name != first || (fromRoot && go.m_transform.m_parent != null))
					continue;
				Transform found = rest == null ? go.m_transform : go.m_transform.Find(rest);
				if (found != null && found.m_gameObject.activeInHierarchy)
					return found.m_gameObject;
			}
			return null;
		}

		internal static IEnumerable<Component> ComponentsInChildren(GameObject go, Type type, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy)
				yield break;
			foreach (Component c in go.m_components.ToArray())
			{
				if (!c.m_destroyed && type.IsInstanceOfType(c))
					yield return c;
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
			{
				if (!includeInactive && !child.m_gameObject.m_activeSelf)
					continue;
				foreach (Component c in ComponentsInChildren(child.m_gameObject, type, includeInactive))
					yield return c;
			}
		}

		internal static void ParentChanged(GameObject go)
		{
			Transform parent = go.m_transform.m_parent;
			if (parent != null)
				SetScene(go, parent.m_gameObject.m_scene);
		}

		internal static void SetScene(GameObject go, int scene)
		{
			go.m_scene = scene;
			foreach (Transform child in go.m_transform.m_children)
				SetScene(child.m_gameObject, scene);
		}

		// ---- components and activation ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			// Adding a component to a destroyed GameObject quietly returns null here, whereas
			// Unity throws a MissingReferenceException.
			if (go.m_destroyed)
				return null;
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + type.FullName);
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(type))
				return go.m_transform;
			foreach (Type required in RequiredComponents(type))
			{
				if (go.GetComponent(required) == null)
					AddComponent(go, required);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			go.AttachComponent(c);
			SyncActivation(go, false);
			return c;
		}

		// The types named by [RequireComponent(...)] on the class or its bases, read by name so the attribute's own fields don't matter.
		static IEnumerable<Type> RequiredComponents(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (CustomAttributeData a in t.GetCustomAttributesData())
				{
					if (a.AttributeType.Name != "RequireComponent" && a.AttributeType.Name != "RequireComponentAttribute")
						continue;
					foreach (CustomAttributeTypedArgument arg in a.ConstructorArguments)
					{
						Type required = arg.Value as Type;
						if (required != null && required != type)
							yield return required;
					}
				}
			}
		}

		/// <summary>Brings Awake/OnEnable/OnDisable up to date with activeInHierarchy and enabled, for go (and its children).</summary>
		internal static void SyncActivation(GameObject go, bool recursive)
		{
			if (go.m_destroyed)
				return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_destroyed || b.m_gameObject != go)
					continue;
				if (s_awaking.Contains(b))
					continue;
				if (active && !b.m_awakeCalled)
				{
					b.m_awakeCalled = true;
					s_awaking.Add(b);
					try
					{
						Send(b, MessagesOf(b).Awake);
					}
					finally
					{
						s_awaking.Remove(b);
					}
					if (b.m_destroyed || go.m_destroyed)
						continue;
					active = go.activeInHierarchy;
				}
				bool live = active && b.m_enabled;
				if (live && !b.m_onEnableCalled)
				{
					b.m_onEnableCalled = true;
					Send(b, MessagesOf(b).OnEnable);
					if (!b.m_startCalled && !s_pendingStart.Contains(b))
						s_pendingStart.Add(b);
				}
				else if (!live && b.m_onEnableCalled)
				{
					b.m_onEnableCalled = false;
					Send(b, MessagesOf(b).OnDisable);
				}
				if (!active)
					StopCoroutines(b, co => true);
			}
			if (!recursive || go.m_destroyed)
				return;
			foreach (Transform child in go.m_transform.m_children.ToArray())
				SyncActivation(child.m_gameObject, true);
		}

		static void RunPendingStarts()
		{
			for (int round = 0; round < 100 && s_pendingStart.Count > 0; round++)
			{
				MonoBehaviour[] pending = s_pendingStart.ToArray();
				s_pendingStart.Clear();
				foreach (MonoBehaviour b in pending)
				{
					if (b.m_destroyed || b.m_startCalled || !b.m_onEnableCalled)
						continue;
					b.m_startCalled = true;
					IEnumerator routine = Send(b, MessagesOf(b).Start) as IEnumerator;
					if (routine != null)
						StartCoroutine(b, routine, null);
				}
			}
		}

		// ---- messages ----

		static Messages MessagesOf(MonoBehaviour b)
		{
			Type type = b.GetType();
			Messages m;
			if (!s_messages.TryGetValue(type, out m))
			{
				m = new Messages
				{
					Awake = FindMessage(type, "Awake"),
					OnEnable = FindMessage(type, "OnEnable"),
					Start = FindMessage(type, "Start"),
					Update = FindMessage(type, "Update"),
					FixedUpdate = FindMessage(type, "FixedUpdate"),
					LateUpdate = FindMessage(type, "LateUpdate"),
					OnDisable = FindMessage(type, "OnDisable"),
					OnDestroy = FindMessage(type, "OnDestroy"),
					OnApplicationQuit = FindMessage(type, "OnApplicationQuit")
				};
				s_messages[type] = m;
			}
			return m;
		}

		static MethodInfo FindMessage(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(InstanceMembers))
				{
					if (method.Name == name && method.GetParameters().Length == 0 && !method.IsGenericMethodDefinition)
						return method;
				}
			}
			return null;
		}

		static object Send(MonoBehaviour b, MethodInfo method)
		{
			if (method == null)
				return null;
			return Call(b, method, null);
		}

		static object Call(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
			{
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.m_destroyed)
						continue;
					MethodInfo method = FindReceiver(b.GetType(), methodName, value, hasValue);
					if (method == null)
						continue;
					received = true;
					Call(b, method, method.GetParameters().Length == 0 ? null : new object[] { value });
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		static MethodInfo FindReceiver(Type type, string name, object value, bool hasValue)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(InstanceMembers))
				{
					if (method.Name != name || method.IsGenericMethodDefinition)
						continue;
					ParameterInfo[] parameters = method.GetParameters();
					if (parameters.Length == 0)
						return method;
					if (parameters.Length == 1 && hasValue)
					{
						Type p = parameters[0].ParameterType;
						if (value == null ? !p.IsValueType : p.IsInstanceOfType(value))
							return method;
					}
				}
			}
			return null;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine couldn't be started: the routine is null.");
				return null;
			}
			if (owner.m_destroyed || owner.m_gameObject == null || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_owner = owner;
			c.m_routine = routine;
			c.m_methodName = methodName;
			c.m_stack.Push(routine);
			s_coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static Coroutine StartCoroutineByName(MonoBehaviour owner, string methodName, object value, bool hasValue)
		{
			MethodInfo method = FindReceiver(owner.GetType(), methodName, value, hasValue);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = Call(owner, method, method.GetParameters().Length == 0 ? null : new object[] { value }) as IEnumerator;
			if (routine == null)
				return null;
			return StartCoroutine(owner, routine, methodName);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_owner == (object)owner && !c.m_done && match(c))
					c.m_done = true;
			}
		}

		static void ResumeCoroutines(Wait phase)
		{
			int tick = ++s_tick;
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done || c.m_waitTick >= tick)
					continue;
				if (c.m_owner.m_destroyed)
				{
					c.m_done = true;
					continue;
				}
				if (IsReady(c, phase))
					Advance(c);
			}
		}

		static bool IsReady(Coroutine c, Wait phase)
		{
			switch (c.m_wait)
			{
				case Wait.EndOfFrame:
				case Wait.FixedUpdate:
					return phase == c.m_wait;
				case Wait.NextFrame:
					return phase == Wait.NextFrame && c.m_waitFrame < s_frameCount;
				case Wait.Seconds:
					return phase == Wait.NextFrame && c.m_waitFrame < s_frameCount && s_time >= c.m_waitUntil - 1e-6;
				case Wait.Coroutine:
					return phase == Wait.NextFrame && ((Coroutine)c.m_waitOn).m_done;
				case Wait.AsyncOperation:
					return phase == Wait.NextFrame && ((AsyncOperation)c.m_waitOn).isDone;
			}
			return false;
		}

		static void Advance(Coroutine c)
		{
			while (!c.m_done)
			{
				IEnumerator top = c.m_stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					c.m_done = true;
					return;
				}
				if (c.m_done)
					return;
				if (!moved)
				{
					c.m_stack.Pop();
					if (c.m_stack.Count == 0)
					{
						c.m_done = true;
						return;
					}
					continue;
				}
				object current = top.Current;
				IEnumerator nested = current as IEnumerator;
				if (nested != null)
				{
					c.m_stack.Push(nested);
					continue;
				}
				c.m_waitFrame = s_frameCount;
				c.m_waitTick = s_tick;
				c.m_waitOn = current;
				if (current is WaitForSeconds)
				{
					c.m_wait = Wait.Seconds;
					c.m_waitUntil = s_time + ((WaitForSeconds)current).m_seconds;
				}
				else if (current is WaitForEndOfFrame)
					c.m_wait = Wait.EndOfFrame;
				else if (current is WaitForFixedUpdate)
					c.m_wait = Wait.FixedUpdate;
				else if (current is Coroutine)
					c.m_wait = Wait.Coroutine;
				else if (current is AsyncOperation)
					c.m_wait = Wait.AsyncOperation;
				else
					c.m_wait = Wait.NextFrame;
				return;
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			s_invokes.Add(new InvokeEntry { owner = owner, methodName = methodName, due = s_time + time, repeatRate = repeatRate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string methodName)
		{
			foreach (InvokeEntry i in s_invokes)
			{
				if (i.owner == (object)owner && (methodName == null || i.methodName == methodName))
					i.cancelled = true;
			}
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			foreach (InvokeEntry i in s_invokes)
			{
				if (!i.cancelled && i.owner == (object)owner && (methodName == null || i.methodName == methodName))
					return true;
			}
			return false;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in s_invokes.ToArray())
			{
				if (i.cancelled)
					continue;
				if (i.owner.m_destroyed)
				{
					i.cancelled = true;
					continue;
				}
				if (s_time < i.due - 1e-6)
					continue;
				if (i.repeatRate > 0f)
					i.due += i.repeatRate;
				else
					i.cancelled = true;
				MethodInfo method = FindReceiver(i.owner.GetType(), i.methodName, null, false);
				if (method == null || method.GetParameters().Length != 0)
				{
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.methodName + " couldn't be called.");
					continue;
				}
				Call(i.owner, method, null);
			}
		}

		// ---- destroy ----

		internal static void DestroyLater(Object obj, float t)
		{
			if (ReferenceEquals(obj, null) || obj.m_destroyed)
				return;
			s_destroys.Add(new DelayedDestroy { target = obj, due = s_time + t });
		}

		static void RunDestroys()
		{
			foreach (DelayedDestroy d in s_destroys.ToArray())
			{
				if (d.due > s_time + 1e-6 && !d.target.m_destroyed)
					continue;
				s_destroys.Remove(d);
				DestroyNow(d.target);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				CollectTree(go, tree);
				foreach (GameObject node in tree)
				{
					foreach (Component c in node.m_components.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.m_onEnableCalled && !b.m_destroyed)
						{
							b.m_onEnableCalled = false;
							Send(b, MessagesOf(b).OnDisable);
						}
					}
				}
				foreach (GameObject node in tree)
				{
					foreach (Component c in node.m_components.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.m_awakeCalled && !b.m_destroyed)
							Send(b, MessagesOf(b).OnDestroy);
					}
				}
				Transform parent = go.m_transform.m_parent;
				if (parent != null)
					parent.m_children.Remove(go.m_transform);
				go.m_transform.m_parent = null;
				foreach (GameObject node in tree)
				{
					foreach (Component c in node.m_components)
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null)
							Forget(b);
						c.m_destroyed = true;
					}
					node.m_destroyed = true;
				}
				return;
			}
			Component component = obj as Component;
			if (component != null)
			{
				if (component is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				MonoBehaviour b = component as MonoBehaviour;
				if (b != null)
				{
					if (b.m_onEnableCalled)
					{
						b.m_onEnableCalled = false;
						Send(b, MessagesOf(b).OnDisable);
					}
					if (b.m_awakeCalled && !b.m_destroyed)
						Send(b, MessagesOf(b).OnDestroy);
					Forget(b);
				}
				if (component.m_gameObject != null)
					component.m_gameObject.m_components.Remove(component);
				component.m_destroyed = true;
				return;
			}
			obj.m_destroyed = true;
		}

		static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.m_transform.m_children)
				CollectTree(child.m_gameObject, tree);
		}

		static void Forget(MonoBehaviour b)
		{
			StopCoroutines(b, c => true);
			CancelInvokes(b, null);
			s_pendingStart.Remove(b);
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace, Vector3 position, Quaternion rotation, bool hasPositionRotation)
		{
			if (ReferenceEquals(original, null) || original.m_destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Component component = original as Component;
			GameObject source = component != null ? component.m_gameObject : original as GameObject;
			if (source == null)
			{
				Object copy = ObjectCloner.CloneAsset(original);
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = ObjectCloner.CloneTree(source, map);
			clone.m_name = source.m_name + "(Clone)";
			clone.m_scene = parent != null ? parent.m_gameObject.m_scene : SceneManager.ActiveSceneHandle;
			SetScene(clone, clone.m_scene);
			Transform t = clone.m_transform;
			if (parent != null)
			{
				t.m_parent = parent;
				parent.m_children.Add(t);
				if (instantiateInWorldSpace && !hasPositionRotation)
				{
					t.position = source.m_transform.position;
					t.rotation = source.m_transform.rotation;
				}
			}
			else if (!hasPositionRotation)
			{
				t.localPosition = source.m_transform.position;
				t.localRotation = source.m_transform.rotation;
			}
			if (hasPositionRotation)
			{
				t.position = position;
				t.rotation = rotation;
			}
			SyncActivation(clone, true);
			return component != null ? map[component] : clone;
		}
	}
}
