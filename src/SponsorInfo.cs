/*
 * Keeps the sponsor info panel current from the current sponsor's master record: name, icon,
 * background and page tip. It also shows the remaining daily reward count and a countdown to the
 * sponsor's end time. The panel subscribes to sponsor updates only while enabled and refreshes
 * itself on enable. The countdown label is rebuilt every frame in Update.
 */
using UnityEngine;

public class SponsorInfo : MonoBehaviour 
{
	public UILabel labelSponsorName;
	public UILabel labelLeftTime;
	public UISprite spriteSponsorIcon;

	public UILabel labelPlayCount;

	public UISprite spriteSponsorBack;

	public UILabel labelSponsorPageTip;

	void OnEnable()
	{
        // The handler is removed in OnDisable, so a disabled panel gets no updates. The index
        // passed here is ignored by the handler.
        RadioStation.OnSponsorUpdate += _UpdateSponsor;

        _UpdateSponsor(0);
        _UpdateSponsorMasterInfo();
	}

    void OnDisable()
    {
        RadioStation.OnSponsorUpdate -= _UpdateSponsor;
    }

	void _UpdateSponsor(uint sponsorIdx)
	{
        // Shows the remaining count against the daily cap. For example, a cap of 5 with 2 rewards
        // received gives 3 of 5.
        labelPlayCount.text = Localization.Format("Label_Sponsor_Reward_Count", Singleton.Singleton<GlobalValue>.Instance.sponsor_reward_count_per_day - Singleton.Singleton<LocalUserData>.Instance.sponsor_reward_count,
            Singleton.Singleton<GlobalValue>.Instance.sponsor_reward_count_per_day);

        MasterData.MasterSponsorCompany sponsorMasterData = MasterTable.Instance.GetMasterSponsorCompany(Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id);

		// An unknown company puts its ID in the name label and clears the icon, but leaves the
		// background sprite as it was.
		if(sponsorMasterData == null)
		{
			labelSponsorName.text = string.Format("Invalid company : {0}", Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id);
			spriteSponsorIcon.spriteName = string.Empty;

			MafiaDebug.Debug.LogErrorFormat("SponsorInfo - Invalid company : {0}", Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id);

			return;
		}

		labelSponsorName.text = Localization.Get(sponsorMasterData.Name);

		spriteSponsorIcon.spriteName = sponsorMasterData.SponsorInfoIcon_Rsprite;

		spriteSponsorBack.spriteName = sponsorMasterData.SponsorInfoBackGround_Rsprite;
	}

	void _UpdateSponsorMasterInfo()
	{
        MasterData.MasterSponsorCompany sponsorData = MasterTable.Instance.GetMasterSponsorCompany(Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id);

        if (sponsorData == null)
        {
            MafiaDebug.Debug.LogErrorFormat("Invalid Sponsor Info - {0}", Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id);
            return;
        }

        labelSponsorPageTip.text = Localization.Get(sponsorData.SponsorPage_Tip);
	}

	void Update()
	{
		labelLeftTime.text = Localization.Format("Label_Sponsor_Estimate_Time", Util.GetTimeDiffFromServer(Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.EndTime).TimeToString(TimeToStringType.DayHourMin));
	}
}
