/*
 * Plays the league promotion presentation for the player's current league. Reward cells, when
 * given, are added one at a time with a delay. An animated league mark is loaded from an asset
 * bundle, and a localized notification and a cutscene keyed by the league are played. On close,
 * the spawned mark is destroyed and the cash shop is asked to check for a promotion package.
 */
using UnityEngine;
using System;
using DefsShop;
using MasterData;
using HutongGames.PlayMaker;
using Singleton;

public class LeaguePromotePopup : PopupBase
{
    public Transform pivotLeagueMark;
	public UILabel labelLeagueNotification;
    public CutSceneActorConditionData conditionData;
    public CutSceneManager cutsceneManager;

    public PlayMakerFSM leagueFSM;

    public GridBase gridReward;

    public float timeForDelayReward;

    GameObject _loadedLeagueMark;

	public override void OnOpenEnter(object data, Action callback)
	{
        // Rewards are shown only when the data is a BaseReward array; otherwise the grid is left
        // untouched and the FSM event is not sent.
        BaseReward[] rewards = data as BaseReward[];
        if (rewards != null)
        {
            gridReward.ClearChilds();
            StartCoroutine(DelayAddCell(rewards));
            leagueFSM.SendEvent("LeagueReward");
        }
        if (string.IsNullOrEmpty(Singleton<LocalUserData>.Instance.league.MasterLeague.DynamicIcon))
        {
            // A league with no dynamic icon only logs an error; the label and cutscene still run.
            MafiaDebug.Debug.LogErrorFormat("리그 승급 연출 마크가 없음 {0}", Singleton<LocalUserData>.Instance.league.MasterLeague.LocalLeagueName);
        }
        else
        {
            _ShowLeagueMarkDynamic();
        }

        labelLeagueNotification.text = Localization.Format("Code_League_Promote", Singleton<LocalUserData>.Instance.league.MasterLeague.LocalLeagueName);


        conditionData.conditionKey = Singleton<LocalUserData>.Instance.league.MasterLeague.League;
        cutsceneManager.PlayCutscene();

        base.OnOpenEnter(data, callback);
    }

    System.Collections.IEnumerator DelayAddCell(BaseReward[] reward)
    {
        yield return null;
        for (int i = 0; i < reward.Length; ++i)
        {
            gridReward.AddCells(new[] { new PvPVictoryRewardCellData(reward[i]) });
            // Each cell is followed by a timeForDelayReward wait; with 3 rewards and 0.5s, the
            // cells appear at 0s, 0.5s and 1.0s after the first frame.
            yield return new WaitForSeconds(timeForDelayReward);
        }
    }

    public override void OnCloseEnd()
    {
        if (null != _loadedLeagueMark)
        {
            // Destroying and clearing the reference keeps a reopened popup from stacking marks.
            Destroy(_loadedLeagueMark);
            _loadedLeagueMark = null;
        }

        Singleton<CashShopManager>.Instance.CheckCashShopPopup(PackagePopupCondition.LeaguePromote, Singleton<LocalUserData>.Instance.league.league_master_id);
    }

    void _ShowLeagueMarkDynamic()
    {
        GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(Singleton<LocalUserData>.Instance.league.MasterLeague.DynamicIcon_AssetBundleName, Singleton<LocalUserData>.Instance.league.MasterLeague.DynamicIcon, LoadedAssetType.GameObject_UI);

        if (prefab != null)
        {
            _loadedLeagueMark = PluginUtil.Instantiate(prefab, pivotLeagueMark);
            UIPanel[] panels = _loadedLeagueMark.GetComponentsInChildren<UIPanel>();
            // Nested panels are shifted by this popup's panel depth so the mark renders above the
            // popup.
            for (int i = 0, imax = panels.Length; i < imax; ++i)
                panels[i].depth += this.panel.depth;
        }
    }
}
