// Stand-in for Unity's engine (UnityEngine.SceneManagement): Scene, a handle to an open scene.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal int m_handle;

		internal Scene(int handle)
		{
			m_handle = handle;
		}

		public string name
		{
			get { return SceneManager.NameOf(m_handle); }
		}
	}
}
