/*
 * Lets an implementer be told, through OnObjectSelected, which value of type T was picked.
 */
namespace DefsInterface
{
	public interface ISelectObject<T>
	{
		void OnObjectSelected(T selected);
	}
}
