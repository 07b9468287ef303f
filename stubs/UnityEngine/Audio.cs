// Stand-in for Unity's engine (UnityEngine): AudioClip, AudioSource and AudioListener; nothing is heard, play state is kept.
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		AudioClip()
		{
		}

		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_StartTime;
		float m_StartOffset;
		float m_Pitch = 1f;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		public float pitch
		{
			get { return m_Pitch; }
			set
			{
				float t = time;
				m_Pitch = value;
				Restart(t);
			}
		}

		public float time
		{
			get
			{
				if (!m_Playing || clip == null || clip.length <= 0f)
				{
					return m_StartOffset;
				}
				float t = m_StartOffset + (Time.time - m_StartTime) * m_Pitch;
				if (loop)
				{
					return t % clip.length;
				}
				return t < clip.length ? t : clip.length;
			}
			set { Restart(value); }
		}

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || clip == null)
				{
					return false;
				}
				return loop || m_StartOffset + (Time.time - m_StartTime) * m_Pitch < clip.length;
			}
		}

		void Restart(float offset)
		{
			m_StartOffset = offset;
			m_StartTime = Time.time;
		}

		public void Play()
		{
			m_Playing = clip != null;
			Restart(0f);
		}

		public void Stop()
		{
			m_Playing = false;
			m_StartOffset = 0f;
		}

		/// <summary>
		/// Ignores the clip and volume scale and changes no play state, unlike Unity, which plays
		/// the clip once alongside any current sound.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public class AudioListener : Behaviour
	{
	}
}
