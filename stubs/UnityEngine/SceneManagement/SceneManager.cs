// Stand-in for Unity's engine (UnityEngine.SceneManagement): SceneManager; scenes are editor assets, so a load brings no content, it only swaps the open scenes.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		sealed class SceneData
		{
			public int handle;
			public string name;
		}

		sealed class PendingLoad
		{
			public string name;
			public LoadSceneMode mode;
			public AsyncOperation operation;
			public int requestFrame;
		}

		const int DontDestroyOnLoadHandle = -1;

		static readonly List<SceneData> s_scenes = new List<SceneData>();
		static readonly List<PendingLoad> s_pending = new List<PendingLoad>();
		static int s_nextHandle;
		static int s_activeHandle;

		static SceneManager()
		{
			ResetScenes();
		}

		internal static void ResetScenes()
		{
			s_scenes.Clear();
			s_pending.Clear();
			SceneData first = new SceneData { handle = ++s_nextHandle, name = "" };
			s_scenes.Add(first);
			s_activeHandle = first.handle;
		}

		internal static int ActiveSceneHandle
		{
			get { return s_activeHandle; }
		}

		internal static string NameOf(int handle)
		{
			if (handle == DontDestroyOnLoadHandle)
				return "DontDestroyOnLoad";
			foreach (SceneData scene in s_scenes)
			{
				if (scene.handle == handle)
					return scene.name;
			}
			return null;
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			Component component = target as Component;
			GameObject go = component != null ? component.gameObject : target as GameObject;
			if (go == null)
				return;
			if (go.transform.parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			Engine.SetScene(go, DontDestroyOnLoadHandle);
		}

		public static int sceneCount
		{
			get { return s_scenes.Count; }
		}

		public static Scene GetSceneAt(int index)
		{
			return new Scene(s_scenes[index].handle);
		}

		public static Scene GetActiveScene()
		{
			return new Scene(s_activeHandle);
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			// Any scene name is accepted and queued here. Unity instead logs an error and loads
			// nothing for a scene that is not in the build settings.
			s_pending.Add(new PendingLoad { name = sceneName, mode = mode, requestFrame = -1 });
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation operation = new AsyncOperation();
			s_pending.Add(new PendingLoad { name = sceneName, mode = mode, operation = operation, requestFrame = Engine.FrameCount });
			return operation;
		}

		// Called by Engine.Step at the start of a frame: loads are done in order; an async load takes a frame
		// to reach 0.9 and then waits there while allowSceneActivation is false, holding back the loads behind it.
		internal static void ProcessLoads()
		{
			while (s_pending.Count > 0)
			{
				PendingLoad load = s_pending[0];
				if (load.operation != null)
				{
					if (load.requestFrame >= Engine.FrameCount)
						return;
					load.operation.m_progress = 0.9f;
					if (!load.operation.allowSceneActivation)
						return;
				}
				s_pending.RemoveAt(0);
				Activate(load.name, load.mode);
				if (load.operation != null)
					load.operation.Complete();
			}
		}

		static void Activate(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				HashSet<int> closing = new HashSet<int>();
				foreach (SceneData scene in s_scenes)
					closing.Add(scene.handle);
				foreach (GameObject go in Engine.LiveGameObjects())
				{
					if (!go.m_destroyed && go.transform.parent == null && closing.Contains(go.m_scene))
						Engine.DestroyNow(go);
				}
				s_scenes.Clear();
			}
			SceneData loaded = new SceneData { handle = ++s_nextHandle, name = sceneName };
			s_scenes.Add(loaded);
			if (mode == LoadSceneMode.Single)
				s_activeHandle = loaded.handle;
		}
	}
}
