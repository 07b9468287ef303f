/*
 * Option popup kinds; Agit is the only member and has the value 0.
 */
namespace DefsEnum
{
	public enum OptionPopupType
	{
		Agit,
	}
}
