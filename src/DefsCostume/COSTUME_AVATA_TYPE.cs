/*
 * COSTUME_AVATA_TYPE values: Head is 0 and Body is 1, in declaration order.
 */
namespace DefsCostume
{
	public enum COSTUME_AVATA_TYPE
	{
		Head,
		Body,
	}
}
