/*
 * A marker interface in DefsInterface that has no members to implement.
 */
namespace DefsInterface
{
	public interface ICardObject
	{
	}
}
