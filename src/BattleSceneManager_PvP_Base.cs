/*
 * Shared base for PvP battle managers, layering PvP steps onto the common battle lifecycle.
 * Loading starts by turning off PVE emoji mode and loading players. The loaded step points each
 * team down its path and gives AI to other players' units, and the start steps run the base
 * sequence before setting BattleStart and later enabling that AI. At the result it waits for the
 * server result flag, runs a gold box check that subclasses may empty, and opens the result popup.
 */
using System.Collections.Generic;

using System.Collections;
using MafiaPacket;
using UnityEngine.SceneManagement;
using UnityEngine;
using MafiaDebug;
using Debug = MafiaDebug.Debug;

public abstract class BattleSceneManager_PvP_Base : BattleSceneManagerBase
{
    public override void Init(object sendData)
    {
        base.Init(sendData);
    }

    public override void Release()
    {
        base.Release();
    }

    #region Battle Override

    public override void OnLoadStart_Battle()
    {
        Singleton.Singleton<GameManager>.Instance.inGameUI.emojiManager.isPVEMode = false;

        _LoadResources();
        base.OnLoadStart_Battle();
    }

    public override void OnLoaded_Battle()
    {
        // Players are placed on their paths and given AI before the base loaded handling runs.
        SetCarPosition();
        _SetAI();
        base.OnLoaded_Battle();
    }

    public override void OnLoadEnd_Battle()
    {
        base.OnLoadEnd_Battle();
    }

    public override void OnEnd_Battle(object data)
    {
        Debug.Log("[BattleEnd], OnEnd_Battle()");
        EndBattle(data);
        base.OnEnd_Battle(data);
    }

    public override IEnumerator OnStart_Battle()
    {
        yield return StartCoroutine(base.OnStart_Battle());

        // The battle timer is zeroed only after the base start sequence has finished.
        timer = 0;
        battleState = MAFIA.BattleState.BattleStart;
		yield return StartCoroutine(inGameUI.OnStart_Battle());
    }

    public override IEnumerator OnStartAfter_Battle()
    {
        Singleton.Singleton<GameManager>.Instance.inGameUI.pveController.SetPVEMode(false);
        yield return StartCoroutine(base.OnStartAfter_Battle());

        _StartAI();
    }

    #endregion

    public override void GameUpdate(float dt)
    {
        base.GameUpdate(dt);
    }

    public override void GameFixedUpdate(float dt)
    {
        base.GameFixedUpdate(dt);
    }

    #region Sub Functions

    protected void _LoadResources()
    {
        battleState = MAFIA.BattleState.Loading;
        Singleton.Singleton<BattlePlayerLoader>.Instance.LoadPlayer();
    }

    /// <summary>
    /// The local user's team follows the backMode direction and every other team the opposite one.
    /// When the local user is not at the back, its camera holder is turned 180 degrees about the up
    /// axis and the camera's X axis is inverted.
    /// </summary>
    protected override void SetCarPosition()
    {
        MAFIA.Player _myPlayer = Singleton.Singleton<BattlePlayerManager>.Instance.GetMyPlayer();
        //내가 어느 방향인지 판별하여 스폰위치 설정.
        bool backMode = Singleton.Singleton<GameManager>.Instance.IsLocalUserBack();

        List<MAFIA.Player> _myTeamPlayer = Singleton.Singleton<BattlePlayerManager>.Instance.GetPlayers(_myPlayer.playerInfo.playerData.team);
        for(int i = 0; i < _myTeamPlayer.Count; i++)
        {
            carPathManager.SetDirPathRunner(_myTeamPlayer[i].playerInfo.playerData.player_id ,backMode);
        }

        List<MAFIA.Player> _otherPlayers = Singleton.Singleton<BattlePlayerManager>.Instance.GetOtherTeamPlayers(_myPlayer.playerInfo.playerData.team);
        for(int i = 0; i < _otherPlayers.Count; i++)
        {
            carPathManager.SetDirPathRunner(_otherPlayers[i].playerInfo.playerData.player_id, !backMode);
        }

        // 각 pvp 에서 필요시 사용함
        if (backMode == false)
        {
            _myPlayer.cameraPostionTransform.localRotation = Quaternion.AngleAxis(180, Vector3.up);

            Singleton.Singleton<GameManager>.Instance.cameraManager.SetXInvertCamera();
        }
    }

    /// <summary>
    /// Gives AI to every unit of each player other than the local one, but only when that player's
    /// main shooter exists and is active.
    /// </summary>
    protected void _SetAI()
    {
        Singleton.Singleton<BattlePlayerManager>.Instance.RunFunction(delegate (MAFIA.Player p)
        {
            ShooterBase _shooter = p.GetMainShooter();

            if (_shooter != null && _shooter.gameObject.activeSelf)
            {
                p.RunFunctionAllUnit(delegate (Unit u)
                {
                    Singleton.Singleton<BattlePlayerManager>.Instance.SetAI(u);
                });
            }
        }, listIncludeMe: false);
    }

    /// <summary>
    /// Enables the AI of every unit of players other than the local one; null units and units
    /// without AI are skipped.
    /// </summary>
    protected void _StartAI()
    {
        Singleton.Singleton<BattlePlayerManager>.Instance.RunFunction(delegate (MAFIA.Player p)
        {
            p.RunFunctionAllUnit(delegate (Unit u)
            {
                if (u != null)
                {
                    if (u.AI != null)
                    {
                        u.AI.Enable(true);
                    }
                }
            }); // p.RunFunctionAllUnit

        }, listIncludeMe: false);
    }

    public override void OnResult_Battle()
    {
        Debug.Log("[BattleEnd], OnResult_Battle()");
        base.OnResult_Battle();

        StartCoroutine(ShowResult());
    }

    /// <summary>
    /// On a win, the HUD is hidden and each of the user's shooters is reset and then celebrates. It
    /// then yields every frame until GameManager reports the game result, runs TriggerCheck, and
    /// opens the result popup with the stored battle result and history.
    /// </summary>
    protected virtual IEnumerator ShowResult()
    {
        Debug.Log("[BattleEnd], IEnumerator ShowResult()");
        if (_userwin)
        {
            MAFIA.Player _user = Singleton.Singleton<BattlePlayerManager>.Instance.GetUserPlayer();

            inGameUI.ShowInGameUI(false);

            _user.RunFunctionShooter(MAFIA.SHOOTER_TYPE.ALL,
                delegate (ShooterBase p)
                {
                    p.Reset();
                });

            _user.RunFunctionShooter(MAFIA.SHOOTER_TYPE.ALL,
                delegate (ShooterBase p)
                {
                    p.celebrate();
                });
        }

        MAFIA.Player Me = Singleton.Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
        // Requires at least one player on another team, since the first entry is read directly.
        MAFIA.Player enemy = Singleton.Singleton<BattlePlayerManager>.Instance.GetOtherTeamPlayers(Me.playerInfo.playerData.team)[0];

        //대전 상대의 결과값이 아직 안들어가있으면 대기

        Debug.Log("[BattleEnd], IEnumerator ShowResult() 2");
        while (!Singleton.Singleton<GameManager>.Instance.recievedGameResult)
        {
            yield return null;
        }

        TriggerCheck();

        GameResultPopupData popupData = new GameResultPopupData(Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleResult, _battleResultInfo.l_d_info, _battleResultInfo.BattleHistory_infos);
        PopupManager.Open<GameResultPopup>(popupData, null, null, true);
    }

    /// <summary>
    /// Sets gold_box.needAction when the box is in progress, or when it is rewarded with
    /// ProgressCount not above MaxCount. For example, rewarded at 3 of 5 sets it, while 6 of 5 does
    /// not.
    /// </summary>
    protected virtual void TriggerCheck()
    {
        if ((Singleton.Singleton<LocalUserData>.Instance.gold_box.State == GoldBoxState.PROGRESS) ||
            (Singleton.Singleton<LocalUserData>.Instance.gold_box.State == GoldBoxState.REWARDED && Singleton.Singleton<LocalUserData>.Instance.gold_box.ProgressCount <= Singleton.Singleton<LocalUserData>.Instance.gold_box.MaxCount)
            )
        {
            Singleton.Singleton<LocalUserData>.Instance.gold_box.needAction = true;
        }
    }

    protected override void EndBattle(object data)
    {
        base.EndBattle(data);
    }
    #endregion
}
