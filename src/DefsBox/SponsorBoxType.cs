/*
 * Declares the SponsorBoxType enum in DefsBox, which has no named values.
 */
namespace DefsBox
{
	public enum SponsorBoxType
	{
	}
}
