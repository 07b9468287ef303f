/*
 * Runs a PvP challenge battle using the challenge info passed to Init. It has its own network
 * controller, skips the gold box check at the result, and sets up extra skill buttons after the
 * battle start.
 */
using MafiaPacket;
using MasterData;
using System.Collections;

public class BattleSceneManager_PVP_Challenge : BattleSceneManager_PvP_Base
{
    public WASObject_ChellengeInfo info;

    public override void Init(object sendData)
    {
        base.Init(sendData);
        info = sendData as WASObject_ChellengeInfo;

        UnityEngine.GameObject _child = new UnityEngine.GameObject(typeof(NetController_PVP_Challenge).Name);
        this.netController = _child.AddComponent<NetController_PVP_Challenge>();
        this.netController.transform.parent = transform;
        this.netController.OwnerManager = this;
    }

    public override IEnumerator OnStartAfter_Battle()
    {
        Singleton.Singleton<GameManager>.Instance.inGameUI.pveController.SetPVEMode(false);

        yield return StartCoroutine(base.OnStartAfter_Battle());

        _StartAI();

        // When driver_gun_id is 0, the skill button UI is shown with these flags. info must be
        // non-null here, or this read throws.
        if(info.driver_gun_id == 0)
        {
            Singleton.Singleton<GameManager>.Instance.inGameUI.skillButtonManager.ShowUI(true, true, false, true);
        }
    }

    protected override void TriggerCheck()
    {
    }
}
