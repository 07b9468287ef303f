/*
 * Quest kinds: daily, weekly and event, valued 0 to 2 in order.
 */
namespace DefsQuest
{
	public enum QuestType
	{
		QUEST_DAILY,
		QUEST_WEEKLY,
		QUEST_EVENT,
	}
}
