// Stands in for the Spine runtime's AnimationState: which animation each track plays and how far it has run.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

        /// <summary>
        /// Raised for the events of an animation's timeline; the stand-in's animations carry none.
        /// </summary>
        public event EventDelegate Event;

        private readonly Dictionary<int, Animation> animations = new Dictionary<int, Animation>();
        private readonly Dictionary<int, float> times = new Dictionary<int, float>();
        private readonly Dictionary<int, bool> loops = new Dictionary<int, bool>();

        public AnimationStateData Data { get; private set; }

        public AnimationState(AnimationStateData data)
        {
            Data = data;
        }

        public void SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            animations[trackIndex] = animation;
            times[trackIndex] = 0f;
            loops[trackIndex] = loop;
        }

        /// <summary>
        /// Moves every track on by delta seconds; a track that doesn't loop stops at its animation's end.
        /// </summary>
        internal void Update(float delta)
        {
            foreach (int trackIndex in new List<int>(times.Keys))
            {
                float time = times[trackIndex] + delta;
                float duration = animations[trackIndex].Duration;
                if (duration > 0f && time > duration)
                {
                    time = loops[trackIndex] ? time % duration : duration;
                }
                times[trackIndex] = time;
            }
        }
    }
}
