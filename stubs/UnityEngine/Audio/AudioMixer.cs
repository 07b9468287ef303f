// Stand-in for Unity's engine (UnityEngine.Audio): AudioMixer and AudioMixerGroup; parameters are stored, nothing is heard.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> m_Parameters = new Dictionary<string, float>();
		readonly List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();

		AudioMixer()
		{
			m_Groups.Add(new AudioMixerGroup("Master", "Master"));
		}

		/// <summary>
		/// Stores any name and returns true, unlike Unity, which returns false for a name that is
		/// not an exposed parameter.
		/// </summary>
		public bool SetFloat(string name, float value)
		{
			m_Parameters[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value)
		{
			return m_Parameters.TryGetValue(name, out value);
		}

		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			List<AudioMixerGroup> found = new List<AudioMixerGroup>();
			foreach (AudioMixerGroup group in m_Groups)
			{
				if (string.IsNullOrEmpty(subPath) || group.path.IndexOf(subPath, System.StringComparison.OrdinalIgnoreCase) >= 0)
				{
					found.Add(group);
				}
			}
			return found.ToArray();
		}
	}

	public class AudioMixerGroup : Object
	{
		internal AudioMixerGroup(string name, string path)
		{
			this.name = name;
			this.path = path;
		}

		internal string path { get; private set; }
	}
}
