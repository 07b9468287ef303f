/*
 * Holds a running reward amount and shows it next to a reward-type icon.
 */
using UnityEngine;

public class RobberyImportIconUI : MonoBehaviour {
	public ObjectSelector rewardIcon;
	public float importValue;
	public UILabel importLabel;

	public void SetMode (MAFIA.ROBBERY_REWARD_TYPE type)
	{
		rewardIcon.Select ((int)type);
	}

	public void AddImport (float addValue)
	{
		importValue += addValue;
		// Formats with thousands separators, so 1234567 shows as "1,234,567"; zero shows as empty.
		importLabel.text = string.Format("{0:###,###,###}", importValue);
	}

	public void SetImport (float value)
	{
		importValue = value;
		importLabel.text = string.Format("{0:###,###,###}", importValue);
	}
}
