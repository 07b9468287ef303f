/*
 * Runs the table battle PVE mode, where the battle start can be held back and the skill buttons
 * read as locked. OnStart_Battle waits on the DelayBattle flag before the shared start sequence.
 * OnStartAfter_Battle then moves to the duel, arms an optional time limit whose expiry reports a
 * time-up to the battle server, and starts AI and waves. EndBattle replaces the base teardown and
 * deactivates the whole object.
 */
using System.Collections;
using UnityEngine;

public class PVE_TableBattle_BattleInfo
{
    public uint table_match_map_id;
    public MafiaPacket.BattleType PVEBattleType;
}

public class BattleSceneManager_PVE_TableBattle : BattleSceneManager_PVE_Base
{
    public PVE_TableBattle_BattleInfo battleInfo;

    private bool _delayBattle = false;

    /// <summary>
    /// Reads always return true. Writes go straight to the in-game skill button manager, so the
    /// value passed in is never returned by the getter.
    /// </summary>
    public override bool skillButtonLock { get { return true; } set { inGameUI.skillButtonManager.SkillButtonLock(value); } }

    /// <summary>
    /// While the flag is true, OnStart_Battle yields frame by frame after sending the tutorial
    /// "Loaded" event. Clearing the flag lets the start sequence continue.
    /// </summary>
    public void DelayBattle(bool delayBattle)
    {
        _delayBattle = delayBattle;
    }

    public override void Init(object sendData)
    {
        base.Init(sendData);
        _Init(sendData);
    }

    private void _Init(object sendData)
    {
        GameObject _child = new GameObject(typeof(NetController_PVE_TableBattle).Name);
        this.netController = _child.AddComponent<NetController_PVE_TableBattle>();
        this.netController.transform.parent = transform;
        this.netController.OwnerManager = this;
        battleInfo = sendData as PVE_TableBattle_BattleInfo;
    }

    #region Empty Functions

    public override void OnLoaded_Battle()
    {
        base.OnLoaded_Battle();
    }

    public override void OnLoadStart_Battle()
    {
        base.OnLoadStart_Battle();
    }

    public override void OnLoadEnd_Battle()
    {
        base.OnLoadEnd_Battle();
    }

    /// <summary>
    /// The base EndBattle is not called. Instead it sends the tutorial EndBattle event, refreshes
    /// the sound listener outside tutorial battles, and marks the state End. It then deactivates
    /// the whole game object rather than only the component.
    /// </summary>
    protected override void EndBattle(object data)
    {
        Singleton.Singleton<TutorialManager>.Instance.SendEvent("EndBattle");

        if (Singleton.Singleton<CEO>.Instance.state != CEO.State.eTutorialBattle)
        {
            Singleton.Singleton<SoundManager>.Instance.UpdateManagerListener();
        }

        battleState = MAFIA.BattleState.End;
        Singleton.Singleton<TimeManager>.Instance.ResetTime();
        Singleton.Singleton<BattlePlayerManager>.Instance.OnQuitBattle();

        CancelInvoke();
        StopAllCoroutines();
        gameObject.SetActive(false);

        Singleton.Singleton<CEO>.Instance.OnQuitDuel();
    }

    public override void ExitGameToLobby(GAME_ZONE_TYPE zone)
    {
        CEO ceo = Singleton.Singleton<CEO>.Instance;
        ceo.ActivateSystemAsset(false);
        Singleton.Singleton<TimeManager>.Instance.ResetTime();
        ceo.SetMultiTouch(false);
        Singleton.Singleton<BattlePlayerManager>.Instance.OnQuitBattle();
        Singleton.Singleton<TimeManager>.Instance.ResetTimeScale();
        // The agit scene load is requested before invokes and coroutines are stopped.
        Singleton.Singleton<CEO>.Instance.LoadAgitScenes(zone);
        CancelInvoke();
        StopAllCoroutines();
        enabled = false;
        Singleton.Singleton<CEO>.Instance.OnQuitDuel();
    }

    public override IEnumerator OnStart_Battle()
    {
        Singleton.Singleton<TutorialManager>.Instance.SendEvent("Loaded");

        while (_delayBattle)
        {
            yield return null;
        }
        
        yield return StartCoroutine(base.OnStart_Battle());
        
        battleState = MAFIA.BattleState.BattleStart;
		yield return StartCoroutine(inGameUI.OnStart_Battle());
    }

    public override IEnumerator OnStartAfter_Battle()
    {
        Singleton.Singleton<GameManager>.Instance.OnStartAfter_Battle();

        yield return StartCoroutine(inGameUI.OnStartAfter_TableBattle());

        Singleton.Singleton<BattlePlayerManager>.Instance.OnStartBattle();
        battleShooterContoller.OnStart_Battle();

        battleState = MAFIA.BattleState.Duel;
        // Only a time-limited start parameter arms the timer. The timer's expiry calls
        // _CheckEndGame, and the PVE display mode is switched off.
        if (battle_start_param != null && battle_start_param.is_time_limited)
        {
            Singleton.Singleton<GameManager>.Instance.inGameUI.pveController.timerUI.OnEndTime = _CheckEndGame;
            Singleton.Singleton<GameManager>.Instance.inGameUI.pveController.SetPVEMode(false);
            Singleton.Singleton<GameManager>.Instance.inGameUI.pveController.StartTimer(battle_start_param.battle_time);
        }
        
        if(Singleton.Singleton<CEO>.Instance.debugMode && Singleton.Singleton<CEO>.Instance.debugOption_TestMode)
        {
            PopupManager.Open<BattleOptionPopup>();
        }
        yield return null;

        // The battle timer restarts from zero just before AI and the first wave begin.
        timer = 0;
        _StartAI();
        battlePlayerController.StartWave();
    }

    /// <summary>
    /// Clears the timer callback first so it fires at most once. It then reports time-up using any
    /// friendly player's id; with no friendly player, nothing is sent.
    /// </summary>
    void _CheckEndGame()
    {
        Singleton.Singleton<GameManager>.Instance.inGameUI.pveController.timerUI.OnEndTime = null;

        MAFIA.Player anyPlayer = Singleton.Singleton<BattlePlayerManager>.Instance.GetAnyPlayer(MAFIA.BATTLE_TEAM.FRIENDLY);
        if (anyPlayer != null)
        {
            Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendCheckTimeUp(anyPlayer.playerInfo.playerData.player_id);
        }
    }

    #endregion
}
