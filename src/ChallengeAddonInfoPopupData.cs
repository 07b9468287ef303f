/*
 * Carries the add-on id and level that ChallengeAddonInfoPopup shows.
 */
using UnityEngine;

public class ChallengeAddonInfoPopupData
{
	public uint gunAddonID;
	public uint gunAddonLevel;

	public ChallengeAddonInfoPopupData(uint id, uint level)
	{
		gunAddonID = id;
		gunAddonLevel = level;
	}
}
