/*
 * Runs the story PVE battle mode. Init builds a child network controller tied to this manager and
 * reads the difficulty, chapter, spot, step and map data from sendData. Leaving the battle ends
 * the scenario's in-game part, resets time and battle players, stops this component, and then
 * loads either the agit scenes or the story scenes.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using MafiaPacket;

public class PVE_Story_BattleInfo
{
    public uint difficulty;
    public uint chapter;
    public uint spot;
    public uint step;
    public BattleType PVEBattleType;

    public uint mapId;
}

public class BattleSceneManager_PVE_Story : BattleSceneManager_PVE_Base
{
    public PVE_Story_BattleInfo battleInfo;

    public override void Init(object sendData)
    {
        base.Init(sendData);
        _Init(sendData);
    }

    private void _Init(object sendData)
    {
        GameObject _child = new GameObject(typeof(NetController_PVE_Story).Name);
        this.netController = _child.AddComponent<NetController_PVE_Story>();
        this.netController.transform.parent = transform;
        this.netController.OwnerManager = this;
        // If sendData is of another type, battleInfo is left null instead of throwing.
        battleInfo = sendData as PVE_Story_BattleInfo;
    }

    public override void OnLoadEnd_Battle()
    {
        base.OnLoadEnd_Battle();
        StartCoroutine(AutoRecordStart());
    }

    /// <summary>
    /// Waits at least one frame, then keeps yielding until the loading page popup is no longer
    /// open.
    /// </summary>
    System.Collections.IEnumerator AutoRecordStart()
    {
        yield return null;
        while (PopupManager.IsOpendPopup("LoadingPagePopup"))
        {
            yield return null;
        }
    }
    
    public override void ExitGameToLobby(GAME_ZONE_TYPE zone)
    {
        CEO ceo = Singleton.Singleton<CEO>.Instance;
        ceo.ActivateSystemAsset(false);

        Singleton.Singleton<ScenarioManager>.Instance.IngameDone();
        Singleton.Singleton<TimeManager>.Instance.ResetTime();
        ceo.SetMultiTouch(false);
        Singleton.Singleton<BattlePlayerManager>.Instance.OnQuitBattle();
        Singleton.Singleton<TimeManager>.Instance.ResetTimeScale();

        CancelInvoke();
        StopAllCoroutines();
        enabled = false;

        // While a tutorial is playing, the player goes back to the agit zone; otherwise the story
        // scenes are loaded.
        if (Singleton.Singleton<TutorialManager>.Instance.isPlaying)
        {
            Singleton.Singleton<CEO>.Instance.LoadAgitScenes(zone);
        }
        else
        {
            Singleton.Singleton<CEO>.Instance.LoadStoryScenes();
        }

        ceo.OnQuitDuel();
    }
}
