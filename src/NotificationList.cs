/*
 * Holds scheduled notifications as seven parallel lists, where index i of each list describes the
 * same notification. Init creates any missing list and then empties them all, Add appends one
 * value to every list in step, and Clear empties them. The lists stay equal in length only while
 * all changes go through these methods.
 */
using System.Collections.Generic;

public class NotificationList
{
	public List<int> triggerInSecondsList;
	public List<string> titleList;
	public List<string> textList;
	public List<int>	idList;
	public List<IDictionary<string, string>> userDataList;
	public List<string> notificationProfileList;
	public List<int> badgeNumberList;

	/// <summary>
	/// Reads the length from the id list alone and relies on the other lists matching it.
	/// </summary>
	public int Count { get { return idList.Count; } }

	public void Init()
	{
		if(triggerInSecondsList == null) triggerInSecondsList = new List<int>();
		if(titleList == null) titleList = new List<string>();
		if(textList == null) textList = new List<string>();
		if(idList == null) idList = new List<int>();
		if(userDataList == null) userDataList = new List<IDictionary<string, string>>();
		if(notificationProfileList == null) notificationProfileList = new List<string>();
		if(badgeNumberList == null) badgeNumberList = new List<int>();

		Clear();
	}

	public void	Add(int triggerInSeconds, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = "demo_notification_profile", int badgeNumber = -1)
	{
		triggerInSecondsList.Add(triggerInSeconds);
		titleList.Add(title);
		textList.Add(text);
		idList.Add(id);
		userDataList.Add(userData);
		notificationProfileList.Add(notificationProfile);
		badgeNumberList.Add(badgeNumber);
	}			

	public void Clear()
	{
		triggerInSecondsList.Clear();
		titleList.Clear();
		textList.Clear();
		idList.Clear();
		userDataList.Clear();
		notificationProfileList.Clear();
		badgeNumberList.Clear();
	}
}
