// Stands in for Spine-Unity's SpineBone: finds a bone of a skeleton component by name.
namespace Spine.Unity
{
    public class SpineBone
    {
        public static Bone GetBone(string boneName, SkeletonAnimation renderer)
        {
            return renderer.skeleton == null ? null : renderer.skeleton.FindBone(boneName);
        }
    }
}
