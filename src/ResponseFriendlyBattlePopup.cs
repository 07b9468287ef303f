/*
 * Shows an incoming friendly battle challenge: map, balance option, challenger nickname and family
 * mark, and a random comment, with a 150-second countdown that closes the popup. Accepting starts
 * the battle through WasStartFriendlyBattle and marks the challenge accepted; any close without
 * acceptance sends a response with code 2 for the challenger's account and match.
 * CanOpenFriendlyBattle is the static check for whether the popup may be shown.
 */
using System;
using System.Linq;

using BeaconTool;
using MAFIA;
using MafiaPacket;
using Singleton;
using UnityEngine;

#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

public class ResponseFriendlyBattlePopup : PopupBase
{
    public UILabel mapName;
    public UITexture mapThumbNail;
    public ObjectSelector balanceSelector;

    public UILabel labelNickname;
    public UILabel labelComment;

    public UILabel labelFamilyName;
    public UITexture textureFamilyMark;

    public DurationIndicator battleWaitTimer;

    private ResponseFriendlyBattlePopupData _popupData;
    private const string commentPrefix = "Friendly_Battle_Comment_";

    private bool _accepted;

    /// <summary>
    /// True only when no tutorial is running or forced, the zone is Lobby, none of this, the
    /// advertisement or the gacha popup is open, and friendly battles are enabled in options.
    /// </summary>
    public static bool CanOpenFriendlyBattle()
    {
        bool value = true;
        return (!Singleton<TutorialManager>.Instance.isPlaying &&
            !Singleton<TutorialManager>.Instance.CheckAvailableForced() &&
            Singleton<mfSceneManager>.Instance.NowZone == GAME_ZONE_TYPE.Lobby &&
            !PopupManager.IsOpendPopup<ResponseFriendlyBattlePopup>() &&
            !PopupManager.IsOpendPopup<AdvertisementRewardPopup>() &&
            !PopupManager.IsOpendPopup<GachaPopup>() &&
            Singleton<Option>.Instance.enableFriendlyBattle == value);
    }

    public override void OnOpenEnter(object data, Action callback)
    {
        _popupData = (ResponseFriendlyBattlePopupData) data;
        _Init();

        base.OnOpenEnter(data, callback);
    }

    private void _Init()
    {
        // An unknown map ID is logged and leaves the map widgets unchanged; the rest of the popup
        // is still filled.
        MasterData.MasterMapInfo friendlyBattleMap = MasterTable.Instance.GetMasterFriendlyBattleMapInfo(_popupData.mapID);
        if(friendlyBattleMap == null)
        {
            MafiaDebug.Debug.LogErrorFormat("Error - Invalid Friendly Map ID : {0}", _popupData.mapID);
        }
        else
        {
            mapName.text = Localization.Get(friendlyBattleMap.Name);
            mapThumbNail.mainTexture = friendlyBattleMap.GetMapThumbnail();
        }

        balanceSelector.Select(_popupData.gameType);

        labelNickname.text = _popupData.targetNickName;
        // Range with int bounds excludes 6, so the key is one of "Friendly_Battle_Comment_01" to
        // "_05".
        labelComment.text = Localization.Get(string.Format("{0}{1:D2}", commentPrefix, UnityEngine.Random.Range(1, 6)));

        // Brackets are added even when the family name is empty.
        labelFamilyName.text = string.Format("[{0}]", _popupData.targetFamilyName);
        var familyMark = MasterTable.Instance.GetMasterFamilyMark(_popupData.targetFamilyMarkID);
        if(familyMark != null)
        {
            textureFamilyMark.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(familyMark.Icon_AssetBundleName, familyMark.Icon, LoadedAssetType.Texture);
        }
            
        var nowDateTime = Util.GetServerTime();
        // The countdown starts from the server time at opening, not from when the challenge was
        // sent.
        battleWaitTimer.SetTime(nowDateTime.AddSeconds(150));
        battleWaitTimer.StartTime();
        battleWaitTimer.OnTimeEnd = Close;

        _accepted = false;
    }

    public override void OnCloseEnter()
    {
        if(!_accepted)
        {
            Singleton<ChatServerClient>.Instance.ResponseFriendlyMatch(_popupData.targetAccountID, 2, _popupData.matchIDX);
        }

        base.OnCloseEnter();
    }

    public void OnAccept()
    {
        BattleSceneManager_PVP_Friend.WasStartFriendlyBattle(_popupData.gameType, () => 
        {
            FriendlyBattleInfo battleInfo =
                new FriendlyBattleInfo(_popupData.matchIDX, false, _popupData.mapID, _popupData.targetAccountID);

            Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(BattleType.PVP_Friendlybattle,
                battleInfo);
            Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();

            Close();
        });

        // Set right after starting, so a Close from the start callback, or any close that follows,
        // skips the code-2 response.
        _accepted = true;
    }
}
