// Stands in for the Spine runtime's Event: one firing of an event key of an animation.
namespace Spine
{
    public class Event
    {
        public EventData Data { get; private set; }
    }
}
