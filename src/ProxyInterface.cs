/// <summary>
/// Marks a sender of battle packets (VirtualProxy).
/// </summary>
public interface ProxyInterface
{
}
