/*
 * Shows one stat bonus from a string-to-float pair by building localization keys from the stat
 * name.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class GunCompanyFriendshipStatCell : GridCellBase
{
	public UILabel labelStatName;
	public UILabel labelStatBonus;

	protected override void UpdateCellData(object data)
	{
		KeyValuePair<string, float> statBonus = (KeyValuePair<string, float>)data;

		// For a key X, the name key is FriendshipBonus_StatType_X; the bonus key adds _Bonus and
		// is formatted with the value.
		labelStatName.text = Localization.Get( string.Format( "FriendshipBonus_StatType_{0}", statBonus.Key ) );
		labelStatBonus.text = Localization.Format( string.Format( "FriendshipBonus_StatType_{0}_Bonus", statBonus.Key ), statBonus.Value );
	}
}
