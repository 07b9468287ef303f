// Stands in for the Spine runtime's Bone: a bone's name and its pose in skeleton space.
namespace Spine
{
    public class Bone
    {
        public string Name { get; private set; }
        public float WorldX { get; set; }
        public float WorldY { get; set; }
        public float Rotation { get; set; }
        public float ScaleX { get; set; }
        public float ScaleY { get; set; }
    }
}
