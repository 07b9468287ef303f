// Stand-in for Unity's engine (UnityEngine): the legacy Animation component, clips and states; nothing moves, states and the one playing are kept.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Animation keeps its states in a list that the indexer searches and AddClip replaces by name,
	/// but Play only records which state is current and nothing ever advances it, unlike Unity,
	/// which samples the clip over time.
	/// </summary>
	public class TrackedReference
	{
		public static bool operator ==(TrackedReference x, TrackedReference y)
		{
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(TrackedReference x, TrackedReference y)
		{
			return !ReferenceEquals(x, y);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public sealed class AnimationState : TrackedReference
	{
		internal AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			this.clip = clip;
		}

		public string name { get; private set; }
		public AnimationClip clip { get; private set; }
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; internal set; }
		internal float frameRate { get; set; } = 30f;
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		AnimationState m_Playing;

		public AnimationClip clip { get; set; }

		public AnimationState this[string name]
		{
			get { return m_States.Find(state => state.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame)
		{
			if (clip == null)
			{
				return;
			}
			AnimationClip part = new AnimationClip();
			part.name = newName;
			part.frameRate = clip.frameRate;
			part.length = (lastFrame - firstFrame + (addLoopFrame ? 1 : 0)) / clip.frameRate;
			m_States.RemoveAll(state => state.name == newName);
			m_States.Add(new AnimationState(newName, part));
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			m_Playing = this[clip.name] ?? new AnimationState(clip.name, clip);
			return true;
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				return false;
			}
			m_Playing = state;
			return true;
		}

		public IEnumerator GetEnumerator()
		{
			return m_States.ToArray().GetEnumerator();
		}
	}
}
