/// <summary>
/// Holds character enums; the grade enum has only Normal, at 0.
/// </summary>
public class DefsCharacter
{
	public enum Enum_Character_Grade
	{
		Normal = 0,
	}
}
