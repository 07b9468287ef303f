/// <summary>
/// Has one member, None, set to 0, the enum's default value.
/// </summary>
public enum UserPlayGuideType
{
	None = 0,
}
