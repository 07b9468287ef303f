/*
 * Shows a company's friendship level, frame sprite, point gauge and stat bonuses. UpdateGunCompany
 * does this statically; the PlayFriendshipChange coroutine animates a gain. Both read the user's
 * current friendship from LocalUserData, so that data must already hold the level and points after
 * the gain; prevCompanyLevel and prevPoint supply the starting state. After the animation, the
 * widget either stays in the upgrade view or switches to the GunCompanyFriendshipLevelUpResult
 * panel.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using Singleton;

public class GunCompanyFriendship : MonoBehaviour
{
	public UILabel labelCompanyFriendshipLevel;
	public UISprite spriteLevelFrame;
	public UIProgressBar progressCompanyFriendship;
	public UILabel labelCompanyFriendshipProgress;
	public ObjectSelector maxLevelStateSelector;
	public UIProgressBar progressCompanyFriendshipUpgrade;
	public GameObject objectFriendshipUpgrade;
	public GunCompanyFriendshipLevelUpResult levelUpResult;
	public GridBase gridStatBonus;

	public void UpdateGunCompany(uint companyID, bool upgrade = false)
	{
		MasterData.GunCompanyFriendshipInfo friendshipInfo = LocalUserData.Instance.GetGunCompanyFriendship( companyID );

		if (friendshipInfo == null)
		{
			return;
		}

		labelCompanyFriendshipLevel.text = friendshipInfo.gun_company_friendship_level.ToString( );

		// Selector index 0 shows the gauge and point label. Index 1 shows the max-level state, and
		// the gauge is left as it was.
		if (friendshipInfo.gun_company_friendship_level < GlobalValue.Instance.gun_company_friendship_max_level)
		{
			maxLevelStateSelector.Select( 0 );

			// Example: 30 of 100 points gives a gauge of 0.3.
			progressCompanyFriendship.value = (float)friendshipInfo.gun_company_friendship_point / (float)friendshipInfo.gun_company_friendship_max_point;
			labelCompanyFriendshipProgress.text = Localization.Format( "CODE_VALUE_PER_MAXVALUE", friendshipInfo.gun_company_friendship_point, friendshipInfo.gun_company_friendship_max_point );
		}
		else
		{
			maxLevelStateSelector.Select( 1 );
		}

		MasterData.MasterGunCompanyFriendShip masterFriendship = MasterTable.Instance.GetMasterGunCompanyFriendship( friendshipInfo.gun_company_master_id, friendshipInfo.gun_company_friendship_level );
		spriteLevelFrame.spriteName = masterFriendship.LevelSpriteName_RSprite;

		if (upgrade && progressCompanyFriendshipUpgrade != null)
		{
			// The preview gauge sits one point ahead of the current fill, e.g. 30 of 100 gives
			// 0.31.
			progressCompanyFriendshipUpgrade.value = (float)(friendshipInfo.gun_company_friendship_point + 1) / (float)friendshipInfo.gun_company_friendship_max_point;
		}

		// 스탯 보너스
		if (gridStatBonus != null)
		{
			gridStatBonus.ClearChilds( );

			// Bonuses come from the master table for the current level, and the grid is rebuilt on
			// every call.
			var statBonus = MasterTable.Instance.GetMasterGunCompanyFriendshopBonus( friendshipInfo.gun_company_master_id, friendshipInfo.gun_company_friendship_level );
			gridStatBonus.AddCells( statBonus.ToArray( ) );	
		}
	}

	public IEnumerator PlayFriendshipChange(uint companyID, uint prevCompanyLevel, uint prevPoint, uint increasePoint)
	{
		MasterData.GunCompanyFriendshipInfo friendshipInfo = LocalUserData.Instance.GetGunCompanyFriendship( companyID );

		if (friendshipInfo == null)
		{
			yield break;
		}

		objectFriendshipUpgrade.SetActive( true );
		levelUpResult.gameObject.SetActive( false );

		float start = 0f;
		float end = 0f;

		// With no level change, the gauge runs from prevPoint to the current points within one
		// bar, e.g. 30 to 60 of 100 goes from 0.3 to 0.6.
		if (friendshipInfo.gun_company_friendship_level == prevCompanyLevel)
		{
			labelCompanyFriendshipProgress.text = Localization.Format( "CODE_VALUE_PER_MAXVALUE", prevPoint, friendshipInfo.gun_company_friendship_max_point );
			labelCompanyFriendshipLevel.text = DefsString.ToLevelString( friendshipInfo.gun_company_friendship_level );

			start = (float)prevPoint / (float)friendshipInfo.gun_company_friendship_max_point;
			end = (float)friendshipInfo.gun_company_friendship_point / (float)friendshipInfo.gun_company_friendship_max_point;
		}
		else
		{
			MasterData.MasterGunCompanyFriendShip prevMasterFriendship = MasterTable.Instance.GetMasterGunCompanyFriendship( companyID, prevCompanyLevel );

			if (prevMasterFriendship == null)
			{
				MafiaDebug.Debug.LogErrorFormat( "PlayFriendshipChange prevMasterFriendship is null - level:{0}", prevCompanyLevel );

				// With no previous master row, start and end both stay at 0.
				labelCompanyFriendshipProgress.text = friendshipInfo.gun_company_friendship_point.ToString( "N0" );
				labelCompanyFriendshipLevel.text = friendshipInfo.gun_company_friendship_level.ToString( "N0" );
			}
			else
			{
				// The label shows the previous level's need minus prevPoint, over that need. The
				// gauge starts at prevPoint over the need and fills to full.
				labelCompanyFriendshipProgress.text = Localization.Format( "CODE_VALUE_PER_MAXVALUE", prevMasterFriendship.NeedFriendshipPoint - prevPoint, prevMasterFriendship.NeedFriendshipPoint );
				labelCompanyFriendshipLevel.text = DefsString.ToLevelString( prevMasterFriendship.FriendshipLevel );

				start = (float)prevPoint / (float)prevMasterFriendship.NeedFriendshipPoint;
				end = 1f;
			}
		}

		progressCompanyFriendship.value = start;

		yield return new WaitForSeconds( 0.5f );

		uint currentLevel = prevCompanyLevel;

		// Runs once per level, from prevCompanyLevel up to the current level. Example: for levels
		// 2 to 4, level 2 fills from its start to 1, level 3 from 0 to 1, and level 4 from 0 to
		// point/max. currentLevel then becomes 5 and the loop ends. With no level change it runs
		// once.
		do
		{
			labelCompanyFriendshipLevel.text = DefsString.ToLevelString( currentLevel );
			progressCompanyFriendship.value = start;

			yield return null;

			// Steps the gauge by 0.1 per frame and clamps the last step to end, so 0.3 to 0.6
			// shows about 0.4, 0.5, then 0.6.
			while (start <= end)
			{
				start += 0.1f;

				if (start > end)
				{
					start = end;
					progressCompanyFriendship.value = start;
					break;
				}

				progressCompanyFriendship.value = start;
				Debug.LogFormat( "Friendship gauge : {0}", progressCompanyFriendship.value );
				yield return null;
			}

			currentLevel += 1;
			start = 0f;
			end = (currentLevel != friendshipInfo.gun_company_friendship_level) ? 1f : (float)friendshipInfo.gun_company_friendship_point / (float)friendshipInfo.gun_company_friendship_max_point;
		}
		while (currentLevel <= friendshipInfo.gun_company_friendship_level);

		yield return new WaitForSeconds( 0.5f );

		// Sets the labels and gauge to the exact final values after the stepped animation.
		labelCompanyFriendshipProgress.text = Localization.Format( "CODE_VALUE_PER_MAXVALUE", friendshipInfo.gun_company_friendship_point, friendshipInfo.gun_company_friendship_max_point );
		labelCompanyFriendshipLevel.text = DefsString.ToLevelString( friendshipInfo.gun_company_friendship_level );
		progressCompanyFriendship.value = (float)friendshipInfo.gun_company_friendship_point / (float)friendshipInfo.gun_company_friendship_max_point;

		yield return null;

		// Within one level the points would be at least prevPoint plus the gain. So fewer points
		// than the gain means a level boundary was crossed, and the level-up result panel replaces
		// the gauge view.
		if (friendshipInfo.gun_company_friendship_point < increasePoint)
		{
			objectFriendshipUpgrade.SetActive( false );
			levelUpResult.gameObject.SetActive( true );

			levelUpResult.ShowCompanyFriendshipLevelUpResult( friendshipInfo );
		}
	}
}
