// Stands in for the Spine runtime's Skeleton: its bones and whether it is mirrored.
namespace Spine
{
    public class Skeleton
    {
        public ExposedList<Bone> Bones = new ExposedList<Bone>();
        public bool FlipX { get; set; }
        public bool FlipY { get; set; }

        public Bone FindBone(string boneName)
        {
            foreach (Bone bone in Bones)
            {
                if (bone.Name == boneName)
                {
                    return bone;
                }
            }
            return null;
        }
    }
}
