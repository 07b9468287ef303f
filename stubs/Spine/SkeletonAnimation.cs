// Stands in for Spine-Unity's SkeletonAnimation: a component that runs an AnimationState each frame (nothing is drawn).
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state;
        public Skeleton skeleton;

        public SkeletonAnimation()
        {
            state = new Spine.AnimationState(new AnimationStateData(new SkeletonData()));
            skeleton = new Skeleton();
        }

        public virtual void Update()
        {
            Update(Time.deltaTime);
        }

        public virtual void Update(float deltaTime)
        {
            state.Update(deltaTime);
        }
    }
}
