// Stand-in for RAIN AI (RAIN.Minds): RAINMind, the base of an AI's mind.
namespace RAIN.Minds
{
	public abstract class RAINMind
	{
		public abstract void Think();
	}
}
