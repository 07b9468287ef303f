// Stands in for the Spine runtime's Animation: a clip and its length in seconds.
namespace Spine
{
    public class Animation
    {
        public float Duration { get; set; }
    }
}
