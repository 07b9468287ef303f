/*
 * Fills the last-damage panel from a server last-damage record. Init first hides both the timeout
 * label and the damage panel, then shows at most one of them. A timeout source shows only the
 * label. Any other non-none source shows the panel with a gun card or a skill icon, plus a name.
 * The damage line is formatted for every non-none source, timeout included. A none source leaves
 * everything hidden.
 */
using UnityEngine;

using MafiaDebug;
using MafiaPacket;
public class LastDamageInfoUI : MonoBehaviour
{
	public	RewardCard				rewardCardPrefab;
	public	GameObject				lastDamageIconPivot;
	public	UITexture				skillIcon;
	public	GameObject lastDamagePanel;
	public	GameObject				timeoverLabel;
	public	UILabel					damageMethodName;
	public	UILabel					damageAmount;

	/// <summary>
	/// Created on the first gun record and reused by later Init calls, so repeated calls don't
	/// stack cards under the pivot.
	/// </summary>
	private RewardCard _rewardCard;
	private LastDamageInfo _curData;

	public void Init( MafiaPacket.LastDamageInfo info )
	{
		timeoverLabel.SetActive( false );
		lastDamagePanel.SetActive( false );

		if( info.FromWhere != EnumLastDamageInfo.LDI_NONE )
		{
			if( info.FromWhere != EnumLastDamageInfo.LDI_TIMEOVER )
			{
				lastDamagePanel.SetActive( true );
				// The icon starts hidden and is turned back on only for skill, status-effect,
				// engine-fire and driver sources; gun sources show the reward card instead. When a
				// gun or skill is missing from its table, the name label keeps its earlier text.
				skillIcon.gameObject.SetActive( false );

				switch(info.FromWhere)
				{
				case EnumLastDamageInfo.LDI_GUN:
					if( null == _rewardCard )
					{
						_rewardCard = GameObject.Instantiate(rewardCardPrefab) as RewardCard;
						_rewardCard.transform.parent = lastDamageIconPivot.transform;
						PluginUtil.InitLocalTransform( _rewardCard.transform );
					}

					_rewardCard.SetReward( DefsReward.RewardType.GUN, (uint)info.nId, 0 );

					MasterData.MasterGunInfo gunInfo = MasterTable.Instance.GetMasterGunInfo( (uint)info.nId );
					MafiaDebug.Debug.Log("[LastDamageInfo]", "GunID From Server : " + info.nId.ToString());
					if( null != gunInfo )
					{
						damageMethodName.text = Localization.Get(gunInfo.LocalName);
					}
					break;
				case EnumLastDamageInfo.LDI_SKILL:
				case EnumLastDamageInfo.LDI_STATUSEFFECT:
					skillIcon.gameObject.SetActive( true );
					MasterData.MasterSkill skillInfo = CSVManager.Instance.skillTable.GetInfo((uint)info.nId);
					if( null != skillInfo )
					{
						skillIcon.mainTexture = ResourceManager.Instance.LoadAsset<Texture>( skillInfo.Icon_AssetBundleName, skillInfo.Icon, LoadedAssetType.Texture );
						damageMethodName.text = Localization.Get(skillInfo.LocalName);
					}
					break;
				case EnumLastDamageInfo.LDI_ENGINFIRE:
				case EnumLastDamageInfo.LDI_DRIVER:
					// Driver and engine fire take their icon from a fixed skill in
					// BattleHistoryUI's defaults, while their name comes from a fixed localized
					// label rather than from that skill.
					uint fireSkillID = 0;
					if( info.FromWhere == EnumLastDamageInfo.LDI_DRIVER )
					{
						damageMethodName.text = Localization.Get("Label_BattleResult_KilledBy_Subject_Driver");
						fireSkillID = BattleHistoryUI.DefsBattleHistory.driverSkill;
					}
					else if( info.FromWhere == EnumLastDamageInfo.LDI_ENGINFIRE )
					{
						damageMethodName.text = Localization.Get("Label_BattleResult_KilledBy_Subject_EngineFire");
						fireSkillID = BattleHistoryUI.DefsBattleHistory.engineSkill;
					}

					skillIcon.gameObject.SetActive( true );
					MasterData.MasterSkill driveSkillInfo = CSVManager.Instance.skillTable.GetInfo(fireSkillID);
					if( null != driveSkillInfo )
					{
						skillIcon.mainTexture = ResourceManager.Instance.LoadAsset<UnityEngine.Texture>( driveSkillInfo.Icon_AssetBundleName, driveSkillInfo.Icon, LoadedAssetType.Texture );
					}
					break;
				}
			}
			else
			{
				timeoverLabel.SetActive( true );
			}

			// Status-effect damage always uses the damage-over-time label, whatever nType is.
			// Otherwise nType 2, 3 and 4 each pick their own label, and any other value falls back
			// to the regular one. N0 rounds to whole units with group separators, e.g. 1234.6
			// shows as 1,235 under an English culture.
			if( info.FromWhere == EnumLastDamageInfo.LDI_STATUSEFFECT )
			{
				damageAmount.text = Localization.Format("Label_BattleResult_KilledBy_DmgType_Dot", info.fDamage.ToString("N0"));
			}
			else if( info.nType == 2 )
			{
				damageAmount.text = Localization.Format("Label_BattleResult_KilledBy_DmgType_Critical", info.fDamage.ToString("N0"));
			}
			else if( info.nType == 3 )
			{
				damageAmount.text = Localization.Format("Label_BattleResult_KilledBy_DmgType_Headshot", info.fDamage.ToString("N0"));
			}
			else if( info.nType == 4 )
			{
				damageAmount.text = Localization.Format("Label_BattleResult_KilledBy_DmgType_CriticalHeadshot", info.fDamage.ToString("N0"));
			}
			else
			{
				damageAmount.text = Localization.Format("Label_BattleResult_KilledBy_DmgType_Regular", info.fDamage.ToString("N0"));
			}
		}
	}
}
