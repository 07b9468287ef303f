/*
 * Runs the sponsor PVE battle mode on top of the shared PVE base. Init builds a child network
 * controller wired back to this manager and stores the sponsor info it was sent. Ending a battle
 * also refreshes the local user's selected gun, and leaving returns to the agit scenes after time,
 * touch and battle players are shut down.
 */
using UnityEngine;
using MasterData;

/// <summary>
/// 스폰서 마게돈/핫스팟 게임 모드 매니저
/// </summary>
public class BattleSceneManager_PVE_Sponsor : BattleSceneManager_PVE_Base
{
    //! 이벤트 시작에 필요한 데이터
    public WASObject_SponsorInfo sponsorInfo;

    public override void Init(object sendData)
    {
        base.Init(sendData);

        GameObject _child = new GameObject(typeof(NetController_PVE_Sponsor).Name);
        this.netController = _child.AddComponent<NetController_PVE_Sponsor>();
        this.netController.transform.parent = transform;
        this.netController.OwnerManager = this;
        // This is a direct cast, so sendData of any other type throws here, after the network
        // controller already exists.
        sponsorInfo = (WASObject_SponsorInfo)sendData;
    }

    protected override void EndBattle(object data)
    {
        base.EndBattle(data);
        Singleton.Singleton<LocalUserData>.Instance.UpdateSelectedGunInfo();
    }

    public override void ExitGameToLobby(GAME_ZONE_TYPE zone)
    {
        CEO ceo = Singleton.Singleton<CEO>.Instance;
        ceo.ActivateSystemAsset(false);
        Singleton.Singleton<TimeManager>.Instance.ResetTime();
        ceo.SetMultiTouch(false);
        Singleton.Singleton<BattlePlayerManager>.Instance.OnQuitBattle();
        Singleton.Singleton<TimeManager>.Instance.ResetTimeScale();

        // Pending invokes and coroutines are stopped and the component is disabled before the
        // scene load is requested.
        CancelInvoke();
        StopAllCoroutines();
        enabled = false;

        Singleton.Singleton<CEO>.Instance.LoadAgitScenes(zone);
        ceo.OnQuitDuel();
    }

    public override void OnLoadEnd_Battle()
    {
        base.OnLoadEnd_Battle();
        StartCoroutine(AutoRecordStart());
    }

    System.Collections.IEnumerator AutoRecordStart()
    {
        yield return null;

        while (PopupManager.IsOpendPopup("LoadingPagePopup"))
        {
            yield return null;
        }
    }
}
