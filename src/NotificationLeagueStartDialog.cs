/// <summary>
/// NotificationBaseDialog로 파생되는 AnimationEvent 구성
/// </summary>
public class NotificationLeagueStartDialog : NotificationBaseDialog
{
    /// <summary>
    /// Parent under which the league mark prefab is instantiated in _SetDynamicMark.
    /// </summary>
    public UnityEngine.Transform pivotLeagueDynamicMark;
    public LeagueSeasonRewardCell rewardInfo;
    public ObjectSelector leagueTitleSelector;

    /// <summary>
    /// Kept from UpdateDialog so _SetDynamicMark and _AnimationEnd can read the league history
    /// later, including after the delayed Invoke.
    /// </summary>
    private NotificationLeagueStart _notificationData;
    /// <summary>
    /// Holds the mark spawned by the latest _SetDynamicMark call.
    /// </summary>
    private UnityEngine.GameObject _loadedLeagueMark;

    public override void UpdateDialog(NotificationData data)
    {
        _notificationData = data as NotificationLeagueStart;

        // Everything else (reward cell, title and end-of-animation hook) is set up inside
        // _SetDynamicMark, so a missing league or prefab leaves all of them untouched.
        _SetDynamicMark(_notificationData.leagueHistory.league_master_id);
    }

    private void _SetDynamicMark(uint leagueMasterID)
    {
        MasterData.MasterLeagueInfo leagueInfo = MasterTable.Instance.GetMasterLeagueInfo(leagueMasterID);
        // An unknown league ID only logs and returns, so no mark, reward or animation callback is
        // set.
        if (leagueInfo == null)
        {
            MafiaDebug.Debug.LogErrorFormat("NotificationLeagueStartDialog _SetDynamicMark ID : {0}", leagueMasterID);
            return;
        }

        // 스폰 할 DynamicMark 프리팹
        UnityEngine.GameObject _dynamicMarkPrefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<UnityEngine.GameObject>(leagueInfo.DynamicIcon_AssetBundleName, leagueInfo.DynamicIcon, LoadedAssetType.FROM_RESOURCE_FOLDER_ONLY);
        if (_dynamicMarkPrefab == null)
        {
            MafiaDebug.Debug.LogErrorFormat("NotificationLeagueStartDialog _SetDynamicMark DynamicIcon : {0}", leagueInfo.DynamicIcon);
            return;
        }

        _loadedLeagueMark = PluginUtil.Instantiate(_dynamicMarkPrefab, pivotLeagueDynamicMark);

        // depth 조정
        UIPanel[] panels = _loadedLeagueMark.GetComponentsInChildren<UIPanel>();
        // Each panel's depth is offset by the dialog panel's depth so the mark draws within the
        // dialog's range; e.g. a child depth of 2 under a panel depth of 50 becomes 52.
        for (int i = 0, max = panels.Length; i < max; i++)
        {
            panels[i].depth += notificationBasePanel.depth;
        }

        // AnimationEnd 이벤트 넣기
        LeagueMarkAnimator markAnimator = _loadedLeagueMark.GetComponentInChildren<LeagueMarkAnimator>();

        MasterData.MasterLeagueSeasonReward reward = null;

        // 보상
        MasterData.MasterLeagueSeasonReward[] rewards = MasterTable.Instance.GetMasterLeagueSeasonRewards(_notificationData.leagueHistory.league_master_id);

        // A league with a single reward row uses it for every rank; otherwise the reward is looked
        // up by the league grade and the history rank.
        if (rewards.Length == 1)
        {
            reward = rewards[0];
        }
        else
        {
            reward = MasterTable.Instance.GetMasterLeagueSeasonReward(leagueInfo.Grade, _notificationData.leagueHistory.rank);
        }

        rewardInfo.UpdateCell(reward);
        // Index 0 of the selector is chosen when the reward has no rank title, index 1 otherwise.
        leagueTitleSelector.Select(reward.RankTitle == string.Empty ? 0 : 1);

        // Without an animator in the mark, _AnimationEnd runs after a fixed 2-second delay through
        // Unity's Invoke by method name; otherwise the animator calls it when its animation ends.
        if (markAnimator == null)
        {
            Invoke("_AnimationEnd", 2f);
        }
        else
        {
            markAnimator.animationEndCallback = _AnimationEnd;
        }
    }

    /// <summary>
    /// Reloads the league's reward rows and copies the matching row's types and amount into a
    /// one-element BaseReward array.
    /// </summary>
    private void _AnimationEnd()
    {
        MasterData.MasterLeagueSeasonReward[] rewards = MasterTable.Instance.GetMasterLeagueSeasonRewards(_notificationData.leagueHistory.league_master_id);
        MasterData.BaseReward[] baseRewards = null;

        if (rewards.Length == 1)
        {
            baseRewards = new MasterData.BaseReward[1];
            baseRewards[0] = new MasterData.BaseReward();

            baseRewards[0].type1 = rewards[0].RewardType1;
            baseRewards[0].type2 = rewards[0].RewardType2;
            baseRewards[0].amount = rewards[0].RewardAmount;
        }
        else
        {
            // With several rows, the loop stops at the first row that passes the rank test,
            // leaving baseRewards null if none does.
            for (int i = 0; i < rewards.Length; i++)
            {
                if (rewards[i].RankFrom >= _notificationData.leagueHistory.rank && rewards[i].RankTo <= _notificationData.leagueHistory.rank)
                {
                    baseRewards = new MasterData.BaseReward[1];
                    baseRewards[0] = new MasterData.BaseReward();

                    baseRewards[0].type1 = rewards[i].RewardType1;
                    baseRewards[0].type2 = rewards[i].RewardType2;
                    baseRewards[0].amount = rewards[i].RewardAmount;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Records the current season for this account in the "LeagueStart" save, keyed by account
    /// index, before closing; an earlier season for the same account is overwritten.
    /// </summary>
    public override void CloseDialog()
    {
        object loadedData = GameDataManager.LoadGameData<object>("LeagueStart", false);

        DefsLeague.LeagueRewardSaveData data = null;

        if (loadedData != null)
        {
            // If the stored object is not a LeagueRewardSaveData or the update throws, the catch
            // starts a fresh save holding only this account, discarding earlier entries.
            try
            {
                data = (DefsLeague.LeagueRewardSaveData)loadedData;

                if (!data.saveDic.ContainsKey(Singleton.Singleton<LocalUserData>.Instance.account_idx))
                {
                    data.saveDic.Add(Singleton.Singleton<LocalUserData>.Instance.account_idx, Singleton.Singleton<LocalUserData>.Instance.league.season);
                }
                else
                {
                    data.saveDic[Singleton.Singleton<LocalUserData>.Instance.account_idx] = Singleton.Singleton<LocalUserData>.Instance.league.season;
                }
            }
            catch
            {
                data = new DefsLeague.LeagueRewardSaveData();
                data.saveDic.Add(Singleton.Singleton<LocalUserData>.Instance.account_idx, Singleton.Singleton<LocalUserData>.Instance.league.season);
            }
        }
        else
        {
            data = new DefsLeague.LeagueRewardSaveData();
            data.saveDic.Add(Singleton.Singleton<LocalUserData>.Instance.account_idx, Singleton.Singleton<LocalUserData>.Instance.league.season);
        }

        GameDataManager.SaveGameData("LeagueStart", data);

        base.CloseDialog();
    }
}
