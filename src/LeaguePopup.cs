/*
 * Shows league rankings in three tabs: the player's own group, the local top ranking and the
 * all-league top ranking. The last tab used is remembered in saved game data. Each select handler
 * switches state, refreshes visibility and the league mark, and hides the grid. It then requests
 * fresh data when that tab's timestamp is unset or at least 30 seconds old, or replays the cached
 * data otherwise. Reply handlers store the data and start the matching fill coroutine only if that
 * tab is still selected; the coroutine copies the data into a shared list, fills the grid and
 * records the refresh time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MasterData;
using Singleton;

public class LeaguePopup : PopupBase
{
    /// <summary>
    /// The enum values double as tab indexes and object-selector indexes, and are saved under
    /// "LastLeagueRankList", so their numbers must match the tab order.
    /// </summary>
    private enum LeaguePopupState { MyLeague = 0, LocalLeague = 1, AllLeague = 2, }
    public LeagueRankingGrid leagueRankingGrid;

    public GameObject objectLeagueRanking;

    public LeagueSeasonInfo leagueSeasonInfo;

    public ObjectSelector leagueObjectSelector;
    public LeagueInsigniaCreator leagueMark;

    public GameObject objectLoadingIndicator;

    public MafiaTabUI tabUI;

    /// <summary>
    /// Per-tab caches of the last server reply; each stays null until its first reply arrives.
    /// </summary>
    WASObjectLeague[] _leagueTopRanking = null;
    WASObjectLeague[] _leagueLocalRanking = null;
    WASObjectLeagueGroupRanking _leagueMyGroupRanking = null;

    /// <summary>
    /// Time.time of each tab's last completed grid fill; 0 means never filled and forces a request.
    /// </summary>
    private float _lastUpdatedLocalRanking = 0f;
    private float _lastUpdatedTopRanking = 0f;
    private float _lastUpdatedMyRanking = 0f;

    /// <summary>
    /// Shared buffer reused by all three fill coroutines, each of which clears it first.
    /// </summary>
    private List<WASObjectLeague> rankingList = new List<WASObjectLeague>();

    LeaguePopupState currentPopupState = LeaguePopupState.AllLeague;

    public override void OnOpenEnter(object data, Action callback)
    {
        objectLoadingIndicator.SetActive(false);

        // Falls back to MyLeague when nothing is saved yet.
        currentPopupState = (LeaguePopupState)GameDataManager.LoadGameData("LastLeagueRankList", false, LeaguePopupState.MyLeague);
        tabUI.SelectTab((int)currentPopupState);

        UpdateUI();

        switch (currentPopupState)
        {
            case LeaguePopupState.MyLeague:
                OnSelectMyLeague();
                break;
            case LeaguePopupState.LocalLeague:
                OnSelectLocalLeague();
                break;
            case LeaguePopupState.AllLeague:
                OnSelectAllLeague();
                break;
        }

        base.OnOpenEnter(data, callback);
    }

    void UpdateUI()
    {
        leagueObjectSelector.Select((int)currentPopupState);

        // LocalLeague has no case here, so the ranking object and season info keep whatever
        // visibility the previous state left.
        switch (currentPopupState)
        {
            case LeaguePopupState.MyLeague:
                objectLeagueRanking.SetActive(true);
                leagueSeasonInfo.gameObject.SetActive(false);
                break;
            case LeaguePopupState.AllLeague:
                objectLeagueRanking.SetActive(true);
                leagueSeasonInfo.gameObject.SetActive(true);
                break;
        }
    }

    IEnumerator UpdateTopRanking()
    {
        // Waits one frame before rebuilding the grid.
        yield return null;

        rankingList.Clear();

        for (uint i = 0; i < _leagueTopRanking.Length; i++)
        {
            rankingList.Add(_leagueTopRanking[i]);
        }

        objectLoadingIndicator.SetActive(false);
        leagueRankingGrid.gameObject.SetActive(true);
        yield return StartCoroutine(leagueRankingGrid.AddRankingData(rankingList));

        // The timestamp is taken after the grid finishes filling; for example, a fill ending at
        // 100s replays the cache on reselect at 125s and sends a new request at 130s.
        _lastUpdatedTopRanking = UnityEngine.Time.time;
    }

    public void OnSelectAllLeague()
    {
        leagueMark.gameObject.SetActive(false);
        
        currentPopupState = LeaguePopupState.AllLeague;
        UpdateUI();

        // The all-league tab uses the godfather league's id for the mark, and SetFlag shows it
        // with a win count of 0 because the state is not MyLeague.
        SetFlag(MasterTable.Instance.GetMasterGodFatherLeagueInfo());

        leagueRankingGrid.gameObject.SetActive(false);


        if (_lastUpdatedTopRanking == 0f || UnityEngine.Time.time - _lastUpdatedTopRanking >= 30f)
        {
            WAS_GET_LEAGUE_TOP_RANK wasPacket = new WAS_GET_LEAGUE_TOP_RANK();
            wasPacket.resReadWasCustomDataFn += (reader, _str) =>
            {
                if (_str == "league_top_ranking")
                {
                    _leagueTopRanking = LitJson.JsonMapper.ToObject<WASObjectLeague[]>(reader);
                    // The reply is cached regardless, but the grid is filled only if the user has
                    // not switched tabs while waiting.
                    if (currentPopupState == LeaguePopupState.AllLeague)
                        StartCoroutine(UpdateTopRanking());
                }
                return WasDataResult.Success;
            };
            wasPacket.resNetErrorFn += (WASPacketBase _packet) =>
            {
                PopupManager.InfoOK("Info_Msg_WaitForServer", Close);
            };
            wasPacket.Send();
        }
        else
        {
            StartCoroutine(UpdateTopRanking());
        }


        // Saves the tab so the next opening starts on it.
        GameDataManager.SaveGameData("LastLeagueRankList", currentPopupState, false);

    }

    IEnumerator UpdateMyRanking()
    {
        yield return null;

        rankingList.Clear();

        // Copies the entries of the group reply's ranking collection into the shared list.
        foreach(var elem in _leagueMyGroupRanking.ranking)
        {
            rankingList.Add(elem);
        }

        objectLoadingIndicator.SetActive(false);
        leagueRankingGrid.gameObject.SetActive(true);
        yield return StartCoroutine(leagueRankingGrid.AddRankingData(rankingList));
        _lastUpdatedMyRanking = UnityEngine.Time.time;
    }

    public void OnSelectMyLeague()
    {
        leagueMark.gameObject.SetActive(false);

        currentPopupState = LeaguePopupState.MyLeague;
        UpdateUI();

        // Uses the player's own league id, so SetFlag also shows the player's godfather win count.
        SetFlag(Singleton<LocalUserData>.Instance.league.league_master_id);

        leagueRankingGrid.gameObject.SetActive(false);

        if (_lastUpdatedMyRanking == 0f || UnityEngine.Time.time - _lastUpdatedMyRanking >= 30f)
        {
            WAS_GET_LEAGUE_MY_GROUP_RANK wasPacket = new WAS_GET_LEAGUE_MY_GROUP_RANK();
            wasPacket.resReadWasCustomDataFn += (reader, _str) =>
            {
                if (_str == "league_group_ranking")
                {
                    _leagueMyGroupRanking = LitJson.JsonMapper.ToObject<WASObjectLeagueGroupRanking>(reader);
                    if (currentPopupState == LeaguePopupState.MyLeague)
                        StartCoroutine(UpdateMyRanking());

                }

                return WasDataResult.Success;
            };
            wasPacket.resNetErrorFn += (WASPacketBase _packet) =>
            {
                PopupManager.InfoOK("Info_Msg_WaitForServer", Close);
            };
            wasPacket.Send();
            // Only this tab turns the loading indicator on while waiting; the fill coroutines turn
            // it off.
            objectLoadingIndicator.SetActive(true);
        }
        else
        {
            StartCoroutine(UpdateMyRanking());
        }

        GameDataManager.SaveGameData("LastLeagueRankList", currentPopupState, false);

    }

    IEnumerator UpdateLocalRanking()
    {
        yield return null;

        rankingList.Clear();

        for (uint i = 0; i < _leagueLocalRanking.Length; i++)
        {
            rankingList.Add(_leagueLocalRanking[i]);
        }

        objectLoadingIndicator.SetActive(false);
        leagueRankingGrid.gameObject.SetActive(true);

        yield return StartCoroutine(leagueRankingGrid.AddRankingData(rankingList));

        _lastUpdatedLocalRanking = UnityEngine.Time.time;
    }


    public void OnSelectLocalLeague()
    {
        leagueMark.gameObject.SetActive(false);

        currentPopupState = LeaguePopupState.LocalLeague;
        UpdateUI();

        SetFlag(MasterTable.Instance.GetMasterGodFatherLeagueInfo());

        leagueRankingGrid.gameObject.SetActive(false);
      
        if (_lastUpdatedLocalRanking == 0f || UnityEngine.Time.time - _lastUpdatedLocalRanking >= 30f)
        {
            // Same request, cache and 30-second refresh pattern as the other tabs, keyed by
            // "local_top_ranking".
            WAS_GET_LOCAL_RANK wasPacket = new WAS_GET_LOCAL_RANK();
            wasPacket.resReadWasCustomDataFn += (reader, _str) =>
            {
                if (_str == "local_top_ranking")
                {
                    _leagueLocalRanking = LitJson.JsonMapper.ToObject<WASObjectLeague[]>(reader);

                    if (currentPopupState == LeaguePopupState.LocalLeague)
                        StartCoroutine(UpdateLocalRanking());
                }
                return WasDataResult.Success;
            };
            wasPacket.resNetErrorFn += (WASPacketBase _packet) =>
            {
                PopupManager.InfoOK("Info_Msg_WaitForServer", Close);
            };
            wasPacket.Send();
        }
        else
        {
            StartCoroutine(UpdateLocalRanking());
        }

        GameDataManager.SaveGameData("LastLeagueRankList", currentPopupState, false);
    }

    public void OnSelectHallOfFame()
    {
        // Opens the hall of fame without data; that popup does its own fetching.
        PopupManager.Open<LeagueHallOfFamePopup>();
    }

    void SetFlag(uint leagueID)
    {
        // When no master entry exists for the id, the mark stays hidden, because each select
        // handler hid it before calling here.
        MasterLeagueInfo masterLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(leagueID);

        if (masterLeagueInfo != null)
        {
            leagueMark.gameObject.SetActive(true);

            // Only the MyLeague tab shows the player's win count on the mark.
            if (currentPopupState == LeaguePopupState.MyLeague)
                leagueMark.Set(masterLeagueInfo.Icon, Singleton<LocalUserData>.Instance.league.godfather_win_count, false);
            else
                leagueMark.Set(masterLeagueInfo.Icon, 0, false);
        }
    }

    public void OpenLeagueInfoPopup()
    {
        // Opens the unlock information starting at the player's current league.
        PopupManager.Open<LeagueUnlockInformationPopup>(new LeagueUnlockInformationPopupData(Singleton<LocalUserData>.Instance.league.league_master_id));
    }

}
