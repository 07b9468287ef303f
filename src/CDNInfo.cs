/// <summary>
/// The "cdn" section of the web API's reply, or the address the UDW service gives.
/// </summary>
public class CDNInfo
{
	/// <summary>
	/// Base address of the CDN, ending in '/'.
	/// </summary>
	public string cdn_address;
}
