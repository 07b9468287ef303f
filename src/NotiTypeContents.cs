/*
 * Guide entry that shows a one-time unlock popup chosen by its row, guarded by a
 * "ContentsGuide_{ID}" flag so that a later play only reports completion. League rows collect
 * level-1 guns unlocked in that league and push a ContentsLeagueUnlockPopup through
 * NotificationManager, also saving the league's new rewards. Spot rows push a JobUnlockPopup the
 * same way. Other rows open a help popup or ContentsUnlockEffectPopup directly, and every branch
 * passes the manager's callback on so the queue can advance.
 */
using LitJson;
using System;
using System.Collections;  
using System.Collections.Generic;
using UnityEngine; 

public class NotiTypeContents : ContentsGuideDataBase
{
	public NotiTypeContents(MasterData.MasterContentsGuide _tableData)
	{
		tableData = _tableData;
	}

	public override void PlayUnlockAction(System.Action<PopupBase> callback)
	{
		// The flag is written before any popup opens, so the entry counts as read even if its
		// popup is never shown.
		bool readCheck = MafiaPlayerPrefs.GetBool(string.Format("ContentsGuide_{0}", tableData.ID), false);
		if (readCheck == false)
		{
			MafiaPlayerPrefs.SetBool(string.Format("ContentsGuide_{0}", tableData.ID), true);
		}
		else
		{
			if (callback != null)
			{
                callback(null);
			} 
			return;
		}
        if (tableData.ConditionType == "League")
        {
            // Filled before the push and captured by the first action, so the popup receives only
            // guns with Level 1 whose UnlockLeague equals tableData.Value.
            Queue<MasterData.MasterGunInfo> datalist = new Queue<MasterData.MasterGunInfo>();
            for(int i =0; i < MasterTable.Instance.master_gun_client.Length;++i)
            {
                if (MasterTable.Instance.master_gun_client[i].Level == 1 && MasterTable.Instance.master_gun_client[i].UnlockLeague == tableData.Value)
                {
                    datalist.Enqueue(MasterTable.Instance.master_gun_client[i]);
                }
            }
            // Both actions pass callback on, so the manager's queue advances whichever one runs.
            Singleton.Singleton<NotificationManager>.Instance.PushCustomThings("NotiTypeContents",
                () =>
                {
                    PopupManager.Open<ContentsLeagueUnlockPopup>(datalist, null, callback);
                    // Rewards are saved only when this popup action runs, not in the alternative
                    // action.
                    _SaveUnlockRewardsData(tableData.Value);
                },
                () =>
                {
                    callback(null);
                }
                );
        }
        else if(tableData.ConditionType == "Spot")
        {
            Singleton.Singleton<NotificationManager>.Instance.PushCustomThings("NotiTypeContents",
                () =>
                {
                    PopupManager.Open<JobUnlockPopup>(tableData, null, callback);
                },
                () =>
                {
                    callback(null);
                }
            );
        }
        else if(tableData.TitleID == "GUN_LEVEL_SWAP")
        {
             // This branch hands callback to the popup, so the queue coroutine continues after it.
             PopupManager.Open<GunLevelSwapHelpPopup>(null, null, callback);
        }
        else
        {
            ContentsOpenPopupData data = new ContentsOpenPopupData(tableData, target);
            PopupManager.Open<ContentsUnlockEffectPopup>(data, null, callback);
        }
	}
    /// <summary>
    /// Gathers the IDs of shop characters, costumes, cars, car skins and agit entries whose
    /// UnlockLeague equals leagueID. The first four groups go to SLUD.SaveNewRewardData with their
    /// reward type, and agit IDs go to GameDataManager under "NewAgit". Each group is saved even
    /// when nothing matches, as an empty array.
    /// </summary>
    private void _SaveUnlockRewardsData(uint leagueID)
    {
        List<uint> tempList = new List<uint>();
        for (int i = 0; i < MasterTable.Instance.master_shop_character.Length;++i)
        {
            if (MasterTable.Instance.master_shop_character[i].UnlockLeague == leagueID)
            {
                tempList.Add(MasterTable.Instance.master_shop_character[i].CharacterID_TCharacter_CharacterID);
            }
        }
        global::SLUD.SaveNewRewardData(tempList.ToArray() , DefsReward.RewardType.CHARACTER);
        // One list is reused, so clearing it after each save keeps one category's IDs out of the
        // next; for example, a leftover character ID would otherwise be saved again as a costume.
        tempList.Clear();
        for (int i = 0; i < MasterTable.Instance.master_shop_costume.Length; ++i)
        {
            if (MasterTable.Instance.master_shop_costume[i].UnlockLeague == leagueID)
            {
                tempList.Add(MasterTable.Instance.master_shop_costume[i].ID_TCostume_ID);
            }
        }
        global::SLUD.SaveNewRewardData(tempList.ToArray(), DefsReward.RewardType.COSTUME);
        tempList.Clear();
        for (int i = 0; i < MasterTable.Instance.master_shop_car.Length; ++i)
        {
            if (MasterTable.Instance.master_shop_car[i].UnlockLeague == leagueID)
            {
                tempList.Add(MasterTable.Instance.master_shop_car[i].CarID_TCar_CarID);
            }
        }
        global::SLUD.SaveNewRewardData(tempList.ToArray(), DefsReward.RewardType.CAR);
        tempList.Clear();
        for (int i = 0; i < MasterTable.Instance.master_shop_car_skin.Length; ++i)
        {
            if (MasterTable.Instance.master_shop_car_skin[i].UnlockLeague == leagueID)
            {
                tempList.Add(MasterTable.Instance.master_shop_car_skin[i].CarSkinID_TCarSkin_ID);
            }
        }
        global::SLUD.SaveNewRewardData(tempList.ToArray(), DefsReward.RewardType.CAR_SKIN);
        tempList.Clear();
        for (int i = 0; i < MasterTable.Instance.master_agit.Length; i++)
        {
            if(MasterTable.Instance.master_agit[i].UnlockLeague == leagueID)
            {
                tempList.Add(MasterTable.Instance.master_agit[i].ID);
            }
        }
        GameDataManager.AddSavedNewData("NewAgit", tempList.ToArray());
    }
	public override void UpdateTarget()
	{
	}
}
