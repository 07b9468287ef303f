// Stands in for the Spine runtime's AnimationStateData: the skeleton data an AnimationState plays from.
namespace Spine
{
    public class AnimationStateData
    {
        public SkeletonData SkeletonData { get; private set; }

        public AnimationStateData(SkeletonData skeletonData)
        {
            SkeletonData = skeletonData;
        }
    }
}
