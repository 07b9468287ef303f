/*
 * Fills the friendship level-up panel with the company icon, name, new level and that level's
 * effect text. Every widget is optional and is skipped when unassigned.
 */
using UnityEngine;

public class GunCompanyFriendshipLevelUpResult : MonoBehaviour
{
	public UISprite spriteCompanyIcon;
	public UILabel labelCompanyNameAndLevel;
	public UILabel labelCompanyName;
	public UILabel labelEffectDesc;

	public void ShowCompanyFriendshipLevelUpResult(MasterData.GunCompanyFriendshipInfo friendshipInfo)
	{
		if (friendshipInfo == null)
		{
			return;
		}
		
		MasterData.MasterGunCompany company = friendshipInfo.Master;

		if (spriteCompanyIcon != null)
		{
			spriteCompanyIcon.spriteName = company.IconName_RSprite;
		}

		if (labelCompanyNameAndLevel != null)
		{
			// Formatted as the localized name, a space, "Lv" and the level, e.g. level 3 ends in
			// "Lv3".
			labelCompanyNameAndLevel.text = string.Format( "{0} Lv{1}", Localization.Get( company.LocalName ), friendshipInfo.gun_company_friendship_level );
		}

		if (labelCompanyName != null)
		{
			labelCompanyName.text = Localization.Get( company.LocalName );
		}

		if (labelEffectDesc != null)
		{
			// The effect text comes from the master row for the new level. A missing row is logged
			// and leaves the previous text in place.
			MasterData.MasterGunCompanyFriendShip masterFriendship = MasterTable.Instance.GetMasterGunCompanyFriendship( friendshipInfo.gun_company_master_id, friendshipInfo.gun_company_friendship_level );

			if (masterFriendship == null)
			{
				MafiaDebug.Debug.LogErrorFormat( "Invalid GunCompanyFriendship - company : {0}, friendship level : {1}", friendshipInfo.gun_company_master_id, friendshipInfo.gun_company_friendship_level );
			}
			else
			{
				labelEffectDesc.text = Localization.Format( masterFriendship.Desc, masterFriendship.StatBonus );
			}
		}
	}
	
}
