/// <summary>
/// Device OS sent to the web API as push_token_os; 0 is left for no OS.
/// </summary>
public enum WAS_OS_TYPE
{
	AOS = 1,
	IOS = 2,
}
