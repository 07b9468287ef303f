/// <summary>
/// The name is part of the reward dialog's texture name and message key.
/// </summary>
public enum NotificationRewardCategory
{
	Category_Purchase = 0,
	Category_Reward,
	Category_MissionBoard,
	Category_Story,
	Category_Mail,
}
