// Stand-in for ProudNet (Nettention.Proud): HostID, the number of a host on a connection, and RmiID, the number of an RMI message.
namespace Nettention.Proud
{
    public enum HostID
    {
        HostID_None = 0,
        HostID_Server = 1
    }

    public enum RmiID
    {
        RmiID_None = 0
    }
}
