/// <summary>
/// Marks a receiver of battle packets (GameManager).
/// </summary>
public interface PacketHandler
{
}
