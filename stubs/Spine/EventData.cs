// Stands in for the Spine runtime's EventData: the values an event key carries.
namespace Spine
{
    public class EventData
    {
        public string String { get; set; }
        public int Int { get; set; }
    }
}
