/*
 * Holds a UI root with name and description labels, and hides that root on Awake when one is
 * assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementUI : MonoBehaviour
{
	public GameObject objectUI;

	public UILabel labelName;
	public UILabel labelDesc;

	private List<uint> notificatedGameGuideList = new List<uint> ();

	void Awake ()
	{
		if (objectUI != null)
		{
			objectUI.SetActive (false);
		}
	}

	public void CheckAchievement(int id, int count)
	{

	}
}
