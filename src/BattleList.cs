/*
 * Lists one grid cell per BattleListType value and routes a selected cell to the matching mode.
 * Story changes the game zone directly. Sponsor and Challenge first send a server request and
 * change zone only from its success callback, so the move waits for fresh data. Only Select events
 * are handled; every other grid event is ignored.
 */
using System;
using UnityEngine;
using MAFIA;
using System.Linq;
using MasterData;
using Singleton;

public class BattleList : GridBase
{
    public void InitBattleList()
    {
        // Enum.GetValues returns the values ordered by their underlying numbers, which sets the
        // cell order.
        BattleListType[] battleTypes = Enum.GetValues(typeof(BattleListType)).Cast<BattleListType>().ToArray();
        // Existing cells are removed first so a repeated init does not duplicate them.
        this.ClearChilds();
        this.AddCells(battleTypes);
    }

    public override void ProcessGridBaseEvent(GridCellBase cell, GridBaseEvent gridEvent)
    {
        switch (gridEvent)
        {
            case GridBaseEvent.Select:
                {
                    BattleListCell battle = cell as BattleListCell;
                    // The selected cell's BattleType decides which mode opens.
                    OnSelectBattle(battle.BattleType);
                }
                break;
        }
    }

    void OnSelectBattle(BattleListType battleType)
    {
        switch (battleType)
        {
            case BattleListType.Story:
                Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Story);
                break;
            case BattleListType.Sponsor:
                // A sponsor that cannot be entered opens the lock popup with the sponsor's gun
                // company id, and no request is sent.
                if (Singleton<LocalUserData>.Instance.CurrentSponsor.IsEnterable)
                {
                    WAS_GET_SPONSOR packet = new WAS_GET_SPONSOR();
                    packet.resWasDataSuccessFn += delegate( WASPacketBase _packet )
                    {
                        Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.SponsorBattleReady);
                    };
                    // A server data error and a network error both end in the same info popup,
                    // with no zone change.
                    packet.resWasDataErrorFn += delegate( WASObject_Error _error )
                    {
                        PopupManager.InfoOK_Text(Localization.Get("Label_Sponsor_Batttle_No_Info"));
                    };
                    packet.resNetErrorFn += delegate( WASPacketBase _packet )
                    {
                        PopupManager.InfoOK_Text(Localization.Get("Label_Sponsor_Batttle_No_Info"));
                    };
                    packet.Send(true);
                }
                else
                {
                    PopupManager.Open<SponsorBattleLockPopup>(Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id);
                }
                break;
            case BattleListType.Challenge:
                {
                    WAS_GET_CHALLENGE_LIST packet = new WAS_GET_CHALLENGE_LIST();

                    packet.resWasDataSuccessFn += delegate( WASPacketBase _packet )
                    {
                        // Once the list arrives, an empty challenge array shows a warning.
                        // Otherwise an in-progress challenge resumes directly by its index, and
                        // with none in progress the challenge list screen opens.
                        if (0 >= Singleton<LocalUserData>.Instance.challenge.Length)
                        {
                            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Not_Available_Challenge"), SimpleInfoPopupData.SimpleInfoType.Warning);
                        }
                        else
                        {
                            var result = Singleton<LocalUserData>.Instance.GetInprogressChallengeInfo();

                            if(null != result)
                            { 
                                Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.ChallengeMode, null, result.challenge_idx);
                            }
                            else
                            { 
                                Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.ChallengeModeList);
                            }

                        }
                    };
                    packet.Send(true);
                }
                break;
        }
    }
}
