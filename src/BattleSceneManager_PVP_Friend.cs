/*
 * Sets up friendly PvP battles between users. Init picks the match owner's or the participant's
 * network controller from the FriendlyBattleInfo it receives. The static WasStartFriendlyBattle
 * request fills a temporary battle user with character, car, gun and driver data as the server
 * reply is read, and calls the success callback on success. The gold box check is skipped at the
 * result.
 */
using UnityEngine;

using MafiaPacket;
using MasterData;
using LitJson;
using System;

/// <summary>
/// Match data handed to Init as sendData; matchOwner decides which network controller is created.
/// </summary>
public class FriendlyBattleInfo
{
    public ulong matchID;
    public bool matchOwner;
    public uint mapID;
    public ulong targetUserAccountID;   //친선전을 걸어온 유저의 아이디

    public FriendlyBattleInfo(ulong match_ID, bool owner, uint map, ulong targetUserAccount)
    {
        matchID = match_ID;
        matchOwner = owner;
        mapID = map;
        targetUserAccountID = targetUserAccount;
    }
}

public class BattleSceneManager_PVP_Friend : BattleSceneManager_PvP_Base
{
    public FriendlyBattleInfo info;

    public override void Init(object sendData)
    {
        base.Init(sendData);

        info = sendData as FriendlyBattleInfo;
        
        // sendData must be a FriendlyBattleInfo; otherwise info is null and reading matchOwner
        // throws.
        if (info.matchOwner)
        {
            GameObject _child = new GameObject(typeof(NetController_PVP_Friend).Name);
            this.netController = _child.AddComponent<NetController_PVP_Friend>();
        }
        else
        {
            GameObject _child = new GameObject(typeof(NetController_PVP_Friend_Participant).Name);
            this.netController = _child.AddComponent<NetController_PVP_Friend_Participant>();
        }
        this.netController.transform.parent = transform;
        this.netController.OwnerManager = this;
    }

    /// <summary>
    /// 배틀 시작시 상대의 캐릭 및 기어의 정보를 받아오기 위함
    /// </summary>
    public static void WasStartFriendlyBattle(int tierID, Action successCallback)
    {
        // The temporary battle user is prepared from the local user before the request, and the
        // handlers below write into it.
        Singleton.Singleton<LocalUserDataContainer>.Instance.InitFriendlyBattleUser(Singleton.Singleton<LocalUserData>.Instance);

        var packet = new WAS_START_FRIENDLY_BATTLE();
        packet.reqData.tier_id = tierID;
        // Maps each key name passed in to one slot of TempBattleUserData and reads the value with
        // JsonMapper. Any other key is left unread, and the handler returns Success either way.
        packet.resReadWasCustomDataFn += delegate (JsonReader _reader, string _str)
        {
            switch (_str)
            {
                case "friendly_battle_character":
                    Singleton.Singleton<LocalUserDataContainer>.Instance.TempBattleUserData.selectedShooter =
                        JsonMapper.ToObject<WASObject_CharacterInfo>(_reader);
                    break;
                case "friendly_battle_car":
                    Singleton.Singleton<LocalUserDataContainer>.Instance.TempBattleUserData.selectedCar =
                        JsonMapper.ToObject<WAS_CarInfo>(_reader);
                    break;
                case "friendly_battle_gun1":
                    Singleton.Singleton<LocalUserDataContainer>.Instance.TempBattleUserData.selectedShooterGun1 =
                        JsonMapper.ToObject<WAS_ChallengeGunInfo>(_reader);

                    break;
                case "friendly_battle_gun2":
                    Singleton.Singleton<LocalUserDataContainer>.Instance.TempBattleUserData.selectedShooterGun2 =
                        JsonMapper.ToObject<WAS_ChallengeGunInfo>(_reader);

                    break;
                case "friendly_battle_driver":
                    // Driver data is read as character info and then wrapped in a DriverInfo.
                    Singleton.Singleton<LocalUserDataContainer>.Instance.TempBattleUserData.selectedDriver =
                        new DriverInfo(JsonMapper.ToObject<WASObject_CharacterInfo>(_reader));
                    break;
                case "friendly_battle_driver_gun":
                    Singleton.Singleton<LocalUserDataContainer>.Instance.TempBattleUserData.selectedDriverGun =
                        JsonMapper.ToObject<WAS_ChallengeGunInfo>(_reader);
                    break;
            }
            return WasDataResult.Success;
        };

        packet.resWasDataSuccessFn += delegate (WASPacketBase _packet)
        {
            if (successCallback != null)
            {
                successCallback();
            }
        };

        // Both a server error and a network error set the temporary battle user to null, and
        // neither calls the success callback.
        packet.resWasDataErrorFn += delegate (WASObject_Error _error)
        {
            Singleton.Singleton<LocalUserDataContainer>.Instance.TempBattleUserData = null;
        };

        packet.resNetErrorFn += delegate (WASPacketBase _packet)
        {
            Singleton.Singleton<LocalUserDataContainer>.Instance.TempBattleUserData = null;
        };
        
        packet.Send();
    }

    /// <summary>
    /// This override is empty, so the gold box flag is not set after friendly battles.
    /// </summary>
    protected override void TriggerCheck()
    {
    }
}
