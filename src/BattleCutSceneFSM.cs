/*
 * Runs a battle's three cutscene stages (start, play and end), each a PlayMakerFSM prefab named in
 * the map info. CreateFsm loads each named prefab from the map's cutscene asset bundle, clones it
 * under this object and leaves it inactive. The Play methods then show one stage at a time, hide
 * the stage before it and write this object and the players into the stage's FSM variables. The
 * end stage also gets the team ids and a result event, and OnEnd_EndFsm passes its completion on
 * to endCallBack_EndFsm.
 */
using UnityEngine;
using MAFIA;
using MafiaPacket;
using MafiaDebug;
using MasterData;
using Singleton;

public class BattleCutSceneFSM : MonoBehaviour {
    public enum FSM_TYPE
    {
        START,
        PLAY,
        END,
    }

    public PlayMakerFSM startFsm;
    public PlayMakerFSM playFsm;
    public PlayMakerFSM endFsm;


    /// <summary>
    /// Called by OnEnd_EndFsm; it may stay null, and then ending does nothing.
    /// </summary>
    public System.Action endCallBack_EndFsm;

    /// <summary>
    /// Builds a new root GameObject named after this class with the component attached; CreateFsm
    /// must run on the result before any Play method has a stage to show.
    /// </summary>
    public static BattleCutSceneFSM CreateBattleCutSceneFSM()
    {
        GameObject obj = new GameObject();
        obj.name = typeof(BattleCutSceneFSM).Name;
        BattleCutSceneFSM battleCutScene = obj.AddComponent<BattleCutSceneFSM>();

        return battleCutScene;
    }

    /// <summary>
    /// Each stage is optional: an empty name skips it, and a failed load leaves that field as it
    /// was. All three names are read from the single bundle in Cutscene_AssetBundleName.
    /// </summary>
    public void CreateFsm(MasterMapInfo mapInfo)
    {
        GameObject assetObject = null;
        if (!string.IsNullOrEmpty(mapInfo.StartCutsceneName))
        {
            assetObject = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(
                mapInfo.Cutscene_AssetBundleName, mapInfo.StartCutsceneName, LoadedAssetType.PREFAB);
            if (assetObject != null)
            {
                assetObject = Instantiate<GameObject>(assetObject);
                // Parenting the clone under this object means destroying this object also destroys
                // the cutscene.
                assetObject.transform.parent = this.transform;
                startFsm = assetObject.GetComponent<PlayMakerFSM>();
                // An inactive GameObject runs none of its components, so the FSM stays idle until
                // its Play method activates it.
                startFsm.gameObject.SetActive(false);
            }

        }

        if (!string.IsNullOrEmpty(mapInfo.PlayCutsceneName))
        {
            assetObject = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(
                mapInfo.Cutscene_AssetBundleName, mapInfo.PlayCutsceneName, LoadedAssetType.PREFAB);
            if (assetObject != null)
            {
                assetObject = Instantiate<GameObject>(assetObject);
                assetObject.transform.parent = this.transform;
                playFsm = assetObject.GetComponent<PlayMakerFSM>();
                playFsm.gameObject.SetActive(false);
            }
        }

        if (!string.IsNullOrEmpty(mapInfo.EndCutsceneName))
        {
            assetObject = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(
                mapInfo.Cutscene_AssetBundleName, mapInfo.EndCutsceneName, LoadedAssetType.PREFAB);
            if (assetObject != null)
            {
                assetObject = Instantiate<GameObject>(assetObject);
                assetObject.transform.parent = this.transform;
                endFsm = assetObject.GetComponent<PlayMakerFSM>();
                endFsm.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Logs an error and does nothing if CreateFsm found no start stage.
    /// </summary>
    public void PlayStartCutscene(Player myPlayer, Player oppPlayer)
    {
        if(startFsm == null)
        {
            MafiaDebug.Debug.LogError("Cant find BattleStartCutscene file!");
            return;
        }
        startFsm.gameObject.SetActive(true);

        // myPlayer and oppPlayer are dereferenced without null checks, so both must be set.
        _InitDataStartCutscene(myPlayer, oppPlayer);
    }
    private void _InitDataStartCutscene(Player myPlayer, Player oppPlayer)
    {
        startFsm.FsmVariables.GetFsmGameObject("BattleCutscene").Value = this.gameObject;
        startFsm.FsmVariables.GetFsmGameObject("myPlayer").Value = myPlayer.gameObject;
        startFsm.FsmVariables.GetFsmGameObject("oppPlayer").Value = oppPlayer.gameObject;
    }

    /// <summary>
    /// Returns without logging when there is no play stage, and in that case the start stage stays
    /// visible.
    /// </summary>
    public void PlayPlayCutscene(Player myPlayer,Player oppPlayer)
    {
        if(playFsm == null)
        {
            return;
        }

        if(startFsm != null)
        {
            // The start stage is hidden so only one cutscene is active at a time.
            startFsm.gameObject.SetActive(false);
        }
        playFsm.gameObject.SetActive(true);
        _InitDataPlayCutscene(myPlayer, oppPlayer);
    }
    private void _InitDataPlayCutscene(Player myPlayer,Player oppPlayer)
    {
        playFsm.FsmVariables.GetFsmGameObject("BattleCutscene").Value = this.gameObject;
        playFsm.FsmVariables.GetFsmGameObject("myPlayer").Value = myPlayer.gameObject;
        playFsm.FsmVariables.GetFsmGameObject("oppPlayer").Value = oppPlayer.gameObject;
    }

    /// <summary>
    /// Hides the play stage but not the start stage, so if PlayPlayCutscene never ran, the start
    /// stage is still active here.
    /// </summary>
    public void PlayEndCutscene(BattleEndInfo endInfo, Player winner, Player loser, BATTLE_END_TYPE endType)
    {
        if(endFsm == null)
        {
            MafiaDebug.Debug.LogError("Cant find BattleEndCutscene file!");
            return;
        }

        if(playFsm != null)
        {
            playFsm.gameObject.SetActive(false);
        }


        endFsm.gameObject.SetActive(true);
        _InitDataEndCutscene(endInfo, winner, loser);
        // The result event is sent after the variables are written, so any state it triggers
        // already sees the winner, the loser and the team ids.
        _SendEventEndCutscene(endType);
    }

    /// <summary>
    /// Unlike the start and play stages, every argument here may be null; a null argument leaves
    /// its FSM variables holding whatever they had before.
    /// </summary>
    private void _InitDataEndCutscene(BattleEndInfo endInfo, Player winner, Player loser)
    {
        endFsm.FsmVariables.GetFsmGameObject("BattleCutscene").Value = this.gameObject;
        if (winner != null)
        {
            endFsm.FsmVariables.GetFsmGameObject("WinnerPlayer").Value = winner.gameObject;
        }
        if (loser != null)
        {
            endFsm.FsmVariables.GetFsmGameObject("LoserPlayer").Value = loser.gameObject;
        }
        if (endInfo != null)
        {
            endFsm.FsmVariables.GetFsmInt("WinnerTeamNum").Value = endInfo.winner_team_id;
            endFsm.FsmVariables.GetFsmInt("LoserTeamNum").Value = endInfo.loser_team_id;
        }
    }
    /// <summary>
    /// Maps the end type to an FSM event name; any BATTLE_END_TYPE other than these four sends no
    /// event.
    /// </summary>
    private void _SendEventEndCutscene(BATTLE_END_TYPE endType)
    {
        if(endType == BATTLE_END_TYPE.WIN)
        {
            endFsm.SendEvent("WIN_TYPE");
        }
        else if(endType == BATTLE_END_TYPE.LOSE)
        {
            endFsm.SendEvent("LOSE_TYPE");
        }
        else if(endType == BATTLE_END_TYPE.RUNAWAY)
        {
            endFsm.SendEvent("RUNAWAY_TYPE");
        }
        else if(endType == BATTLE_END_TYPE.DISCONNECT_DELAY)
        {
            endFsm.SendEvent("DISCONNECT_DELAY_TYPE");
        }
    }

    public void OnEnd_EndFsm()
    {
        if (endCallBack_EndFsm != null)
        {
            endCallBack_EndFsm();
        }
    }
}
