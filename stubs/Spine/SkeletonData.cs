// Stands in for the Spine runtime's SkeletonData: the animations of a skeleton (its asset isn't in the repository, so none are loaded).
namespace Spine
{
    public class SkeletonData
    {
        public ExposedList<Animation> Animations = new ExposedList<Animation>();
    }
}
