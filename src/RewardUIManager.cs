/*
 * Static helpers that look up reward master data and open the matching reward UI. Icon and name
 * lookups go through the master table and return a default texture or an empty string, with an
 * error log, when a type pair is missing. Box-type rewards open the gacha popup while
 * notifications are paused, and other rewards are queued as reward notifications. ShowRewardUI
 * chooses between the two by the reward's UI type.
 */
using System;
using System.Linq;
using UnityEngine;
using MAFIA;          
using MAFIA.Member;
using MafiaDebug;

public class RewardUIManager
{
    static public MasterData.MasterRewardTable GetMasterRewardInfo(DefsReward.RewardType type1, uint type2)
    {
        return GetMasterRewardInfo((uint)type1, type2);
    }

    static public MasterData.MasterRewardTable GetMasterRewardInfo(uint type1, uint type2)
    {
        return MasterTable.Instance.GetMasterRewardInfo(type1, type2);
    }

    /// <summary>
    /// The enum and BaseReward overloads all reduce to this type-pair lookup.
    /// </summary>
    static public Texture GetRewardIconTexture(uint type1, uint type2)
    {
        MasterData.MasterRewardTable rewardInfo = GetMasterRewardInfo(type1, type2);
        if( rewardInfo != null )
            return rewardInfo.GetRewardIcon();
		
        MafiaDebug.Debug.LogErrorFormat("Invalid reward type {0} {1}", type1, type2);
        return ResourceManager.Instance.GetDefaultTexture();
    }

    static public Texture GetRewardIconTexture(MasterData.BaseReward reward)
    {
        return GetRewardIconTexture(reward.type1, reward.type2);
    }

    static public Texture GetRewardIconTexture(DefsReward.RewardType type1, uint type2)
    {
        return GetRewardIconTexture((uint)type1, type2);
    }

    static public string GetRewardName(DefsReward.RewardType type1, uint type2)
    {
        return GetRewardName((uint)type1, type2);
    }

    static public string GetRewardName(uint type1, uint type2)
    {
        MasterData.MasterRewardTable rewardInfo = GetMasterRewardInfo(type1, type2);
        if( rewardInfo != null )
            return rewardInfo.GetRewardName();

        MafiaDebug.Debug.LogErrorFormat("Invalid reward type {0} {1}", type1, type2);
        return string.Empty;
    }

	//일단은 카드/뽑기는 ShowGacha, 재화/아이템은 ShowBaseReward 로 쪼갰습니다.
	static public void ShowBaseRewardUI(MasterData.BaseReward[] rewardData,
		 NotificationRewardCategory category = NotificationRewardCategory.Category_Purchase, System.Action callBack = null)
	{
        // Rewards are queued as a notification rather than shown at once, and the callback goes to
        // the notification manager.
        NotificationManager.Instance.PushNotification(new NotificationRewardData(category, rewardData), callBack);
	}

	static public void ShowGacha(GachaPopupData gachaData, System.Action callBackOpen, System.Action callBackClose)
	{
		// A single gacha result is wrapped in a one-element array for the array overload.
		GachaPopupData[] gachaDataArray = new GachaPopupData[1];
		gachaDataArray[0] = gachaData;

		ShowGacha(gachaDataArray, callBackOpen, callBackClose);
	}

    static public void ShowGacha( GachaPopupData[] gachaData, System.Action callBackOpen, System.Action callBackClose )
	{
		// The loading indicator and the notification pause are set before the popup opens. The
		// open callback clears the indicator and the close callback lifts the pause, so the two
		// must stay paired.
		CEO.Instance.ShowLoadingIndicator(true);
		NotificationManager.Instance.SetNotificationStop(true);
        PopupManager.Open<GachaPopup>( gachaData, ( x ) =>
        {
			CEO.Instance.ShowLoadingIndicator(false);

            if( null != callBackOpen)
            {
                callBackOpen();
            }
        }, ( x ) =>
        {
            if (null != callBackClose)
			{
				callBackClose();
			}

			// The currency animation plays only when no notification is pending after the gacha
			// closes.
			if(NotificationManager.Instance.HasNotification == false)
			{
				RadioStation.DoCurrencyAnimation();
			}

			// Notifications resume last, so callBackClose runs while they are still paused.
			NotificationManager.Instance.SetNotificationStop(false);
        } );
	}

	static public void ShowMemberGacha(MasterData.BaseReward[] rewardData, System.Action callBack = null)
	{
		// Each reward is converted to gacha member info before the result popup data is built.
		ShowMemberGacha( rewardData
			.Select( x => x.ToGachaMemberInfo() )
			.ToArray()
			, callBack );
	}

	/// <summary>
	/// This overload invokes callBack when the popup closes.
	/// </summary>
	static public void ShowMemberGacha(MasterData.WasObject_GachaMemberInfo[] gachaMember, System.Action callBack = null)
	{
		ShowMemberGacha( new MemberBuyResultPopupData( gachaMember ), callBack );
	}

	static public void ShowMemberGacha(MemberBuyResultPopupData gachaMember, System.Action callBack)
	{
		PopupManager.Open<MemberBuyResultPopup>( gachaMember, null, x =>
		{
			if( null != callBack )
			{
				callBack();
			}
		} );
	}

	//외부에서 Reward정보만 넘겨줘서 팝업 호출할때 사용.
	static public void ShowRewardUI(uint reward_type1, uint reward_type2, MasterData.BaseReward[] rewards, System.Action callBackOpen = null, System.Action callBackClose = null)
	{
		MasterData.MasterRewardTable rewardData = MasterTable.Instance.GetMasterRewardInfo(reward_type1, reward_type2);

		// The six box UI types open the gacha popup with the matching box type and the reward's
		// grade. Any other UI type goes to the base reward notification under the mail category,
		// where only callBackClose is passed on, so callBackOpen is not invoked.
		switch( rewardData.RewardUI )
		{
		case DefsReward.RewardUIType.StoryBox:
		case DefsReward.RewardUIType.PvpBox:
		case DefsReward.RewardUIType.SponsorBox:
		case DefsReward.RewardUIType.StarBox:
		case DefsReward.RewardUIType.GunBox:
		case DefsReward.RewardUIType.MemberBox:
			ShowGacha( new GachaPopupData( rewards , RewardUITypeToBoxType( rewardData.RewardUI ), rewardData.RewardGrade ), callBackOpen, callBackClose );
			break;
		default:
			ShowBaseRewardUI(rewards, NotificationRewardCategory.Category_Mail, callBackClose);
			break;
		}
	}

	static public DefsBox.BoxType RewardUITypeToBoxType(DefsReward.RewardUIType reward_ui_type)
	{
		// Unmatched UI types map to BoxType.None.
		switch(reward_ui_type)
		{
		case DefsReward.RewardUIType.StoryBox:
			return DefsBox.BoxType.StoryBox;
		case DefsReward.RewardUIType.PvpBox:
			return DefsBox.BoxType.PvpBox;
		case DefsReward.RewardUIType.SponsorBox:
			return DefsBox.BoxType.SponsorBox;
		case DefsReward.RewardUIType.StarBox:
			return DefsBox.BoxType.StarBox;
		case DefsReward.RewardUIType.GunBox:
			return DefsBox.BoxType.GunBox;
		case DefsReward.RewardUIType.MemberBox:
			return DefsBox.BoxType.MemberBox;
		default:
			return DefsBox.BoxType.None;
		}
	}

	static public uint GetGachaBoxUIGrade(DefsReward.RewardUIType boxType, uint boxIndex)
    {
		// The box is looked up by the UI type's enum name and the index; a missing entry logs an
		// error and yields grade 0.
		MasterData.MasterGachaBox gachaBox = MasterTable.Instance.GetMasterGachaBox(boxType.ToString(), boxIndex);
		if( gachaBox == null)
		{
			MafiaDebug.Debug.LogErrorFormat("GachaBox.csv에 인덱스:{0}인 {1} 정보가 없습니다.", boxIndex, boxType.ToString() );
			return 0;
		}

		return gachaBox.UiGrade;
    }
}
