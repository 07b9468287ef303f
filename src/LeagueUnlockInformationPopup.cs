/*
 * Shows one league's details at a time: its mark, name, fame range, the items unlocked at that
 * league and its accomplishment reward. Prev and next buttons step through league ids from 1 to
 * the number of master leagues. Opening requires LeagueUnlockInformationPopupData.
 * _UpdateLeagueInfo sets the current id, updates the buttons and labels, rebuilds the unlock grid
 * by scanning the master tables, and refreshes a reward card that is instantiated once and reused.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MasterData;

public class LeagueUnlockInformationPopup : PopupBase
{
    public UISprite spriteLeagueMark;
    public UILabel labelLeagueNameTitle;
    public UILabel labelLeagueName;
    public UILabel labelLeagueFame;
    public GridBase unlockItemGrid;
    public GameObject objectNoItem;

    public RewardCard prefabRewardCard;
    public Transform pivotAccomplishmentRewardCard;
    public UIButton buttonPrevLeague;
    public UIButton buttonNextLeague;
    public UILabel labelLeagueIdx;
    public GameObject noAccomplishmentReward;
    LeagueUnlockInformationPopupData unlockData;

    RewardCard _loadedAccomplishmentRewardCard;

    /// <summary>
    /// League id currently shown; the navigation bounds treat ids as running from 1 to
    /// master_league.Length.
    /// </summary>
    private uint _leagueIdx;

    public override void OnOpenEnter(object data, Action callback)
    {
        base.OnOpenEnter(data, callback);

        // Without valid data the popup only logs an error and shows whatever was displayed before.
        unlockData = data as LeagueUnlockInformationPopupData;
        if (unlockData == null)
        {
            MafiaDebug.Debug.LogError("LeagueUnlockInformationPopup unlockData is null");
            return;
        }

        _UpdateLeagueInfo(unlockData.LeagueID);
    }

    public override void OnCloseEnd()
    {
        base.OnCloseEnd();

        unlockData = null;
    }

    void _UpdateLeagueUnlockList()
    {
        // Each entry uses type1 for the reward kind and type2 for the item id in that kind's
        // table.
        List<BaseReward> unlockList = new List<BaseReward>();

        //총기
        for (int i = 0; i < MasterTable.Instance.master_gun_client.Length; ++i)
        {
            // Only Level 1 gun rows are taken, so a gun's higher-level rows add no duplicates.
            if (MasterTable.Instance.master_gun_client[i].Level == 1 &&            //총이 Lv1
                MasterTable.Instance.master_gun_client[i].UnlockLeague == _leagueIdx      //각각의 리그 Lv이 현재와 같음
                )
            {
                BaseReward reward = new BaseReward();
                reward.type1 = (uint)DefsReward.RewardType.GUN;
                reward.type2 = MasterTable.Instance.master_gun_client[i].GunID;

                unlockList.Add(reward);
            }
        }

        //차량
        for (int i = 0; i < MasterTable.Instance.master_shop_car.Length; ++i)
        {
            if (MasterTable.Instance.master_shop_car[i].UnlockLeague == _leagueIdx      //각각의 리그 Lv이 현재와 같음
                )
            {
                BaseReward reward = new BaseReward();
                reward.type1 = (uint)DefsReward.RewardType.CAR;
                reward.type2 = MasterTable.Instance.master_shop_car[i].CarID_TCar_CarID;

                unlockList.Add(reward);
            }
        }
        //차량 스킨
        for (int i = 0; i < MasterTable.Instance.master_shop_car_skin.Length; ++i)
        {
            // Hidden skins are skipped even when their unlock league matches.
            if (MasterTable.Instance.master_shop_car_skin[i].IsHide == true)
            {
                continue;
            }

            if (MasterTable.Instance.master_shop_car_skin[i].UnlockLeague == _leagueIdx)
            {
                BaseReward reward = new BaseReward();
                reward.type1 = (uint)DefsReward.RewardType.CAR_SKIN;
                reward.type2 = MasterTable.Instance.master_shop_car_skin[i].CarSkinID_TCarSkin_ID;

                unlockList.Add(reward);
            }
        }

        //캐릭터
        for (int i = 0; i < MasterTable.Instance.master_shop_character.Length; ++i)
        {
            if (MasterTable.Instance.master_shop_character[i].UnlockLeague == _leagueIdx
                )
            {
                BaseReward reward = new BaseReward();
                reward.type1 = (uint)DefsReward.RewardType.CHARACTER;
                reward.type2 = MasterTable.Instance.master_shop_character[i].CharacterID_TCharacter_CharacterID;
                unlockList.Add(reward);
            }
        }

        //캐릭터 스킨
        for (int i = 0; i < MasterTable.Instance.master_shop_costume.Length; ++i)
        {
            if (MasterTable.Instance.master_shop_costume[i].IsHide == true)
            {
                continue;
            }

            if (MasterTable.Instance.master_shop_costume[i].UnlockLeague == _leagueIdx)
            {
                BaseReward reward = new BaseReward();
                reward.type1 = (uint)DefsReward.RewardType.COSTUME;
                reward.type2 = MasterTable.Instance.master_shop_costume[i].ID_TCostume_ID;
                unlockList.Add(reward);
            }
        }

        // The "no item" notice is shown exactly when no table row matched this league.
        objectNoItem.SetActive(unlockList.Count == 0);

        unlockItemGrid.ClearChilds();
        unlockItemGrid.AddCells<BaseReward>(unlockList);
        unlockItemGrid.ResetPosition();
    }
    
    void _UpdateAccomplishmentReward(MasterLeagueInfo leagueInfo)
    {

        // The card is created on first use and reused for every later league.
        if (_loadedAccomplishmentRewardCard == null)
            _loadedAccomplishmentRewardCard = PluginUtil.Instantiate(prefabRewardCard, pivotAccomplishmentRewardCard);

        // A zero amount means the league has no accomplishment reward, so a placeholder is shown
        // instead of the card.
        if (leagueInfo.LeagueRewardAmount == 0)
        {
            _loadedAccomplishmentRewardCard.gameObject.SetActive(false);
            noAccomplishmentReward.SetActive(true);
        }
        else
        {
            _loadedAccomplishmentRewardCard.gameObject.SetActive(true);
            noAccomplishmentReward.SetActive(false);


            _loadedAccomplishmentRewardCard.SetReward(leagueInfo.LeagueRewardType1, leagueInfo.LeagueRewardType2, leagueInfo.LeagueRewardAmount);
            
        }
        
        
    }

    void _UpdateLeagueInfo(uint id)
    {
        _leagueIdx = id;

        // Prev is disabled at league 1 and next at the last league.
        buttonPrevLeague.isEnabled = !(_leagueIdx == 1);
        buttonNextLeague.isEnabled = _leagueIdx < MasterTable.Instance.master_league.Length;

        // Shows position over total, for example "3/12".
        labelLeagueIdx.text = string.Format("{0}/{1}", _leagueIdx, MasterTable.Instance.master_league.Length);


        // 획득 조건 갱신.
        MasterLeagueInfo currentMasterLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(_leagueIdx);

        if (currentMasterLeagueInfo == null)
        {
            MafiaDebug.Debug.LogErrorFormat("LeagueUnlockInformationPopup Invalid MasterLeague {0}", _leagueIdx);
            return;
        }

        spriteLeagueMark.spriteName = currentMasterLeagueInfo.Icon;
        labelLeagueNameTitle.text = currentMasterLeagueInfo.LocalLeagueName;
        labelLeagueName.text = currentMasterLeagueInfo.LocalLeagueName;
                

        float min_fame = 0f;
        // The range starts at the previous league's PromoteFame, or at 0 when no previous entry is
        // found, for example league 1.
        MasterLeagueInfo prevMasterLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(_leagueIdx - 1);
        if (prevMasterLeagueInfo != null)
        {
            min_fame = prevMasterLeagueInfo.PromoteFame;
        }
                
        // Short thresholds get a closed range; for example, previous 2000 and current 5000 give
        // "2,000 - 4,999". Thresholds of six or more digits are shown as an open-ended "2,000 - ".
        if (6 > currentMasterLeagueInfo.PromoteFame.ToString().Length)
        {
            labelLeagueFame.text = string.Format("{0:N0} - {1:N0}", min_fame, currentMasterLeagueInfo.PromoteFame - 1);
            
        }
        else
        {
            labelLeagueFame.text = string.Format("{0:N0} - ", min_fame);

        }


        _UpdateLeagueUnlockList();

        _UpdateAccomplishmentReward(currentMasterLeagueInfo);
        
    }

    public void OnClickPrevLeague()
    {
        // At league 1 the decrement gives 0, which is reset to 1.
        _leagueIdx--;

        if (_leagueIdx < 1)
            _leagueIdx = 1;

        _UpdateLeagueInfo(_leagueIdx);
    }
    public void OnClickNextLeague()
    {
        _leagueIdx++;

        // Caps at the league count, matching the disabled next button.
        if (_leagueIdx > MasterTable.Instance.master_league.Length)
            _leagueIdx = (uint)(MasterTable.Instance.master_league.Length);

        _UpdateLeagueInfo(_leagueIdx);
    }
}

#region Data

public class LeagueUnlockInformationPopupData
{
    public uint LeagueID;

    public LeagueUnlockInformationPopupData(uint leagueID)
    {
        this.LeagueID = leagueID;
    }
}
#endregion
