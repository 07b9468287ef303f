/*
 * Declares DefsAchievement in its own namespace; the class has no members.
 */
namespace DefsAchievementNamespace
{
	public class DefsAchievement
	{
	}
}
