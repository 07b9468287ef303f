/*
 * Wraps each lobby server call in its own WASPacketBase subclass, pairing a typed REQ_ request
 * object with the inherited send and receive flow. Every class follows the same path. Init writes
 * the class's WASAPI id into reqData and then fills in the user info through InitReqDataUserInfo.
 * Send hands reqData to the inherited requestData field and passes the loading-indicator flag on
 * to base.Send. Recv runs base.Recv and then EraseMe. The classes differ in four ways: whether
 * Init calls base.Init, whether it sets _retryCount or an is_tutorial flag, and which RadioStation
 * event, if any, PostSuccess raises.
 */
using UnityEngine;

/// <summary>
/// Level-up request for a car. Its shape repeats in every class below: a public request object, an
/// Init that stamps the API id, a Send that publishes it, a Recv that ends with EraseMe, and here a
/// PostSuccess hook.
/// </summary>
public class WAS_LEVEL_UP_CAR : WASPacketBase
{
    /// <summary>
    /// Created together with the packet. Init writes api_id and the user info into this object, and
    /// Send hands it to the base class. Because it is public, any other request fields are filled
    /// by whoever holds the packet.
    /// </summary>
    public REQ_LEVEL_UP_CAR reqData = new REQ_LEVEL_UP_CAR();

    public WAS_LEVEL_UP_CAR()
    {
    }

    /// <summary>
    /// Does not call base.Init. The request is set up only by the two writes below: api_id first,
    /// then the user info.
    /// </summary>
    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.LEVEL_UP_CAR;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        // base.Send receives only the loading-indicator flag, so the request body must be placed
        // in the inherited requestData field before base.Send runs.
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        // EraseMe is called only after base.Recv returns, so the base handling of the reply always
        // runs on this packet first.
        base.Recv();
        EraseMe();

    }

    /// <summary>
    /// Runs after a successful reply. This packet holds no currency data itself; it only signals
    /// RadioStation.CurrencyUpdated so other listeners can react.
    /// </summary>
    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Character level-up request. It has the same flow as the car request, plus a tutorial flag
/// computed in Init.
/// </summary>
public class WAS_LEVEL_UP_CHARACTER : WASPacketBase
{
    public REQ_LEVEL_UP_CHARACTER reqData = new REQ_LEVEL_UP_CHARACTER();

    public WAS_LEVEL_UP_CHARACTER()
    {
    }

    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.LEVEL_UP_CHARACTER;
        // is_tutorial is 1u only while a tutorial is playing and that tutorial is CHARACTER_CAR.
        // For example, isPlaying true with CHARACTER_CAR gives 1u, while isPlaying false gives 0u
        // whatever the ID. Because && short-circuits, PlayingTutorialID is not read at all when no
        // tutorial is playing.
        reqData.is_tutorial = Singleton.Singleton<TutorialManager>.Instance.isPlaying &&
                              Singleton.Singleton<TutorialManager>.Instance.PlayingTutorialID == TutorialID.CHARACTER_CAR
            ? 1u
            : 0u;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Accessory level-up request. It is the first class in this file whose Init runs base.Init before
/// filling reqData.
/// </summary>
public class WAS_LEVEL_UP_ACC : WASPacketBase
{
    public REQ_LEVEL_UP_ACC reqData = new REQ_LEVEL_UP_ACC();

    public WAS_LEVEL_UP_ACC()
    {
    }

    public override void Init()
    {
        // base.Init goes first, so the inherited setup is complete before api_id and the user info
        // are written, and it cannot overwrite them afterward.
        base.Init();
        reqData.api_id = WASPacket.WASAPI.LEVEL_UP_ACC;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Member level-up request. Init sets only api_id and the user info, and success signals
/// CurrencyUpdated.
/// </summary>
public class WAS_LEVEL_UP_MEMBER : WASPacketBase
{
    public REQ_LEVEL_UP_MEMBER reqData = new REQ_LEVEL_UP_MEMBER();

    public WAS_LEVEL_UP_MEMBER()
    {
    }

    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.LEVEL_UP_MEMBER;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Member-collection completion request. It is the only class here whose PostSuccess raises
/// something other than CurrencyUpdated.
/// </summary>
public class WAS_COMPLETE_MEMBER_COLLECTION : WASPacketBase
{
    public REQ_COMPLETE_MEMBER_COLLECTION reqData = new REQ_COMPLETE_MEMBER_COLLECTION();

    public WAS_COMPLETE_MEMBER_COLLECTION()
    {
    }

    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.COMPLETE_MEMBER_COLLECTION;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    /// <summary>
    /// Signals RadioStation.MyATKChanged on success instead of CurrencyUpdated, so currency
    /// listeners are not notified by this request.
    /// </summary>
    public override void PostSuccess()
    {
        RadioStation.MyATKChanged();
    }
}

/// <summary>
/// Request for the LEVEL_UP_GUN_WILDCARD API. It differs from the LEVEL_UP_GUN_TO_WILDCARD class
/// below only in its request type and api_id; both signal CurrencyUpdated on success.
/// </summary>
public class WAS_LEVEL_UP_GUN_WILDCARD : WASPacketBase
{
    public REQ_LEVEL_UP_GUN_WILDCARD reqData = new REQ_LEVEL_UP_GUN_WILDCARD();

    public WAS_LEVEL_UP_GUN_WILDCARD()
    {
    }

    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.LEVEL_UP_GUN_WILDCARD;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

public class WAS_LEVEL_UP_GUN_TO_WILDCARD : WASPacketBase
{
    public REQ_LEVEL_UP_GUN_TO_WILDCARD reqData = new REQ_LEVEL_UP_GUN_TO_WILDCARD();

    public WAS_LEVEL_UP_GUN_TO_WILDCARD()
    {
    }

    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.LEVEL_UP_GUN_TO_WILDCARD;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Accessory equip request. It has no PostSuccess override, so success handling is whatever
/// WASPacketBase provides and no RadioStation signal is raised here.
/// </summary>
public class WAS_EQUIP_ACC : WASPacketBase
{
    public REQ_EQUIP_ACC reqData = new REQ_EQUIP_ACC();

    public WAS_EQUIP_ACC()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.EQUIP_ACC;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Mirror of the equip request with UNEQUIP_ACC as its api_id. Like the equip request, its Init
/// calls base.Init first and it has no PostSuccess override.
/// </summary>
public class WAS_UNEQUIP_ACC : WASPacketBase
{
    public REQ_UNEQUIP_ACC reqData = new REQ_UNEQUIP_ACC();

    public WAS_UNEQUIP_ACC()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.UNEQUIP_ACC;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Job start request. Init skips base.Init and sets only api_id and the user info, and no success
/// hook is overridden.
/// </summary>
public class WAS_START_JOB : WASPacketBase
{
    public REQ_START_JOB reqData = new REQ_START_JOB();

    public WAS_START_JOB()
    {
    }

    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.START_JOB;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Request to end a job immediately. It carries a tutorial flag and signals CurrencyUpdated on
/// success.
/// </summary>
public class WAS_END_JOB_NOW : WASPacketBase
{
    public REQ_END_JOB_NOW reqData = new REQ_END_JOB_NOW();

    public WAS_END_JOB_NOW()
    {
    }

    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.END_JOB_NOW;
        // is_tutorial becomes 1u only while VENDETTAL is the tutorial playing. Playing VENDETTAL
        // gives 1u, playing CHARACTER_CAR gives 0u, and no tutorial gives 0u without reading
        // PlayingTutorialID.
        reqData.is_tutorial = Singleton.Singleton<TutorialManager>.Instance.isPlaying && Singleton.Singleton<TutorialManager>.Instance.PlayingTutorialID == TutorialID.VENDETTAL ? 1u : 0u;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Request for the reward after a job ends. Init skips base.Init, and success signals
/// CurrencyUpdated.
/// </summary>
public class WAS_GET_END_JOB_REWARD : WASPacketBase
{
    public REQ_GET_END_JOB_REWARD reqData = new REQ_GET_END_JOB_REWARD();

    public WAS_GET_END_JOB_REWARD()
    {
    }

    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.GET_END_JOB_REWARD;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Bingo fetch request with no success hook. The reply is handled entirely by base.Recv before
/// EraseMe.
/// </summary>
public class WAS_GET_BINGO : WASPacketBase
{
    public REQ_GET_BINGO reqData = new REQ_GET_BINGO();

    public WAS_GET_BINGO()
    {
    }

    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.GET_BINGO;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Bingo row reward request, one of the requests whose Init sets _retryCount.
/// </summary>
public class WAS_GET_BINGO_ROW_REWARD : WASPacketBase
{
    public REQ_GET_BINGO_ROW_REWARD reqData = new REQ_GET_BINGO_ROW_REWARD();

    public WAS_GET_BINGO_ROW_REWARD()
    {
    }

    public override void Init()
    {
        // _retryCount is set to 3 every time Init runs, so its value for this request is 3
        // whatever it was before. base.Init is not called, so nothing inherited resets it
        // afterward within Init.
        _retryCount = 3;
        reqData.api_id = WASPacket.WASAPI.GET_BINGO_ROW_REWARD;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Request for the reward when all bingo is complete. It uses the same _retryCount of 3 and the
/// same CurrencyUpdated signal as the row reward request above.
/// </summary>
public class WAS_GET_BINGO_ALL_COMPLETE_REWARD : WASPacketBase
{
    public REQ_GET_BINGO_ALL_COMPLETE_REWARD reqData = new REQ_GET_BINGO_ALL_COMPLETE_REWARD();

    public WAS_GET_BINGO_ALL_COMPLETE_REWARD()
    {
    }

    public override void Init()
    {
        _retryCount = 3;
        reqData.api_id = WASPacket.WASAPI.GET_BINGO_ALL_COMPLETE_REWARD;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Gold purchase request: base.Init first, then api_id and the user info, and CurrencyUpdated on
/// success.
/// </summary>
public class WAS_BUY_GOLD : WASPacketBase
{
    public REQ_BUY_GOLD reqData = new REQ_BUY_GOLD();

    public WAS_BUY_GOLD()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.BUY_GOLD;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Gem purchase request, built exactly like the gold purchase except for the request type and
/// api_id.
/// </summary>
public class WAS_BUY_GEM : WASPacketBase
{
    public REQ_BUY_GEM reqData = new REQ_BUY_GEM();

    public WAS_BUY_GEM()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.BUY_GEM;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Car skin purchase request. It follows the base.Init-first setup, and success signals
/// CurrencyUpdated.
/// </summary>
public class WAS_BUY_CAR_SKIN : WASPacketBase
{
    public REQ_BUY_CAR_SKIN reqData = new REQ_BUY_CAR_SKIN();

    public WAS_BUY_CAR_SKIN()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.BUY_CAR_SKIN;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Wildcard purchase request. Unlike the other purchase requests in this file, its Init does not
/// call base.Init.
/// </summary>
public class WAS_BUY_WILDCARD : WASPacketBase
{
    public REQ_BUY_WILDCARD reqData = new REQ_BUY_WILDCARD();

    public WAS_BUY_WILDCARD()
    {
    }

    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.BUY_WILDCARD;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Wildcard use request. It has no base.Init call and no PostSuccess override, so a success raises
/// no RadioStation signal from this class.
/// </summary>
public class WAS_USE_WILDCARD : WASPacketBase
{
    public REQ_USE_WILDCARD reqData = new REQ_USE_WILDCARD();

    public WAS_USE_WILDCARD()
    {
    }

    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.USE_WILDCARD;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Car purchase request. base.Init runs first, and success signals CurrencyUpdated.
/// </summary>
public class WAS_BUY_CAR : WASPacketBase
{
    public REQ_BUY_CAR reqData = new REQ_BUY_CAR();

    public WAS_BUY_CAR()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.BUY_CAR;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Character purchase request, with the same base.Init-first setup and CurrencyUpdated signal as
/// the car purchase.
/// </summary>
public class WAS_BUY_CHARACTER : WASPacketBase
{
    public REQ_BUY_CHARACTER reqData = new REQ_BUY_CHARACTER();

    public WAS_BUY_CHARACTER()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.BUY_CHARACTER;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Costume purchase request. Compare WAS_CHANGE_COSTUME below, which sends a different api_id and
/// has no success hook.
/// </summary>
public class WAS_BUY_COSTUME : WASPacketBase
{
    public REQ_BUY_COSTUME reqData = new REQ_BUY_COSTUME();

    public WAS_BUY_COSTUME()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.BUY_COSTUME;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// Request for the MOENY_QUICK_EXCHANGE API. It has no PostSuccess override, so unlike the purchase
/// requests above it raises no CurrencyUpdated signal itself.
/// </summary>
public class WAS_MOENY_QUICK_EXCHANGE : WASPacketBase
{
    public REQ_MOENY_QUICK_EXCHANGE reqData = new REQ_MOENY_QUICK_EXCHANGE();

    public WAS_MOENY_QUICK_EXCHANGE()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.MOENY_QUICK_EXCHANGE;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Costume change request: base.Init first, then api_id and the user info, with no success hook.
/// </summary>
public class WAS_CHANGE_COSTUME : WASPacketBase
{
    public REQ_CHANGE_COSTUME reqData = new REQ_CHANGE_COSTUME();

    public WAS_CHANGE_COSTUME()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.CHANGE_COSTUME;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Request to give up a league PvP mission. It has no success hook, unlike the mission reward
/// request that follows.
/// </summary>
public class WAS_GIVE_UP_LEAGUE_PVP_MISSION : WASPacketBase
{
    public REQ_GIVE_UP_LEAGUE_PVP_MISSION reqData = new REQ_GIVE_UP_LEAGUE_PVP_MISSION();

    public WAS_GIVE_UP_LEAGUE_PVP_MISSION()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.GIVE_UP_LEAGUE_PVP_MISSION;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// League PvP mission reward request. It is the only league request in this file that signals
/// CurrencyUpdated.
/// </summary>
public class WAS_GET_LEAGUE_PVP_MISSION_REWARD : WASPacketBase
{
    public REQ_GET_LEAGUE_PVP_MISSION_REWARD reqData = new REQ_GET_LEAGUE_PVP_MISSION_REWARD();

    public WAS_GET_LEAGUE_PVP_MISSION_REWARD()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.GET_LEAGUE_PVP_MISSION_REWARD;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

    public override void PostSuccess()
    {
        RadioStation.CurrencyUpdated();
    }
}

/// <summary>
/// League PvP box start request. Like the open request below it, it calls base.Init first and has
/// no success hook.
/// </summary>
public class WAS_START_LEAGUE_PVP_BOX : WASPacketBase
{
    public REQ_START_LEAGUE_PVP_BOX reqData = new REQ_START_LEAGUE_PVP_BOX();

    public WAS_START_LEAGUE_PVP_BOX()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.START_LEAGUE_PVP_BOX;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

public class WAS_OPEN_LEAGUE_PVP_BOX : WASPacketBase
{
    public REQ_OPEN_LEAGUE_PVP_BOX reqData = new REQ_OPEN_LEAGUE_PVP_BOX();

    public WAS_OPEN_LEAGUE_PVP_BOX()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.OPEN_LEAGUE_PVP_BOX;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Cooltime reset for a league PvP box. Its Init calls base.Init and also sets a tutorial flag.
/// </summary>
public class WAS_RESET_COOLTIME_LEAGUE_PVP_BOX : WASPacketBase
{
    public REQ_RESET_COOLTIME_LEAGUE_PVP_BOX reqData = new REQ_RESET_COOLTIME_LEAGUE_PVP_BOX();

    public WAS_RESET_COOLTIME_LEAGUE_PVP_BOX()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.RESET_COOLTIME_LEAGUE_PVP_BOX;
        // The parentheses group the two ID checks, so is_tutorial is 1u while BATTLE_03 or
        // BATTLE_04 is playing and 0u otherwise. For example, isPlaying true with BATTLE_04 gives
        // 1u, isPlaying true with CHARACTER_CAR gives 0u, and isPlaying false gives 0u. Without
        // the parentheses, && would bind first and a BATTLE_04 ID would give 1u even with no
        // tutorial playing.
        reqData.is_tutorial = Singleton.Singleton<TutorialManager>.Instance.isPlaying && (Singleton.Singleton<TutorialManager>.Instance.PlayingTutorialID == TutorialID.BATTLE_03 || Singleton.Singleton<TutorialManager>.Instance.PlayingTutorialID == TutorialID.BATTLE_04) ? 1u : 0u;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// League top-rank request. Like the other league read requests below it, it calls base.Init first
/// and has no success hook.
/// </summary>
public class WAS_GET_LEAGUE_TOP_RANK : WASPacketBase
{
    public REQ_GET_LEAGUE_TOP_RANK reqData = new REQ_GET_LEAGUE_TOP_RANK();

    public WAS_GET_LEAGUE_TOP_RANK()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.GET_LEAGUE_TOP_RANK;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// User info request. Init skips base.Init and sets only api_id and the user info, matching the
/// early level-up requests rather than the league ones.
/// </summary>
public class WAS_GET_USER_INFO : WASPacketBase
{
    public REQ_GET_USER_INFO reqData = new REQ_GET_USER_INFO();

    public WAS_GET_USER_INFO()
    {
    }

    public override void Init()
    {
        reqData.api_id = WASPacket.WASAPI.GET_USER_INFO;
        // InitReqDataUserInfo fills in the user info for this request just as it does for every
        // other request in this file.
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// League group-rank request, with the same base.Init-first setup and no success hook.
/// </summary>
public class WAS_GET_LEAGUE_MY_GROUP_RANK : WASPacketBase
{
    public REQ_GET_LEAGUE_MY_GROUP_RANK reqData = new REQ_GET_LEAGUE_MY_GROUP_RANK();

    public WAS_GET_LEAGUE_MY_GROUP_RANK()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.GET_LEAGUE_MY_GROUP_RANK;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// League schedule request. It has no override beyond Init, Send and Recv.
/// </summary>
public class WAS_GET_LEAGUE_SCHEDULE : WASPacketBase
{
    public REQ_GET_LEAGUE_SCHEDULE reqData = new REQ_GET_LEAGUE_SCHEDULE();

    public WAS_GET_LEAGUE_SCHEDULE()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.GET_LEAGUE_SCHEDULE;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// League star box request. It has no PostSuccess override, so no RadioStation signal is raised
/// from this class.
/// </summary>
public class WAS_OPEN_LEAGUE_STAR_BOX : WASPacketBase
{
    public REQ_OPEN_LEAGUE_STAR_BOX reqData = new REQ_OPEN_LEAGUE_STAR_BOX();

    public WAS_OPEN_LEAGUE_STAR_BOX()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.OPEN_LEAGUE_STAR_BOX;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// League hall-of-fame request, set up exactly like the other league read requests.
/// </summary>
public class WAS_GET_LEAGUE_HALL_OF_FAME : WASPacketBase
{
    public REQ_GET_LEAGUE_HALL_OF_FAME reqData = new REQ_GET_LEAGUE_HALL_OF_FAME();

    public WAS_GET_LEAGUE_HALL_OF_FAME()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.GET_LEAGUE_HALL_OF_FAME;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Request for the league's last season. It calls base.Init first and has no success hook.
/// </summary>
public class WAS_GET_LEAGUE_LAST_SEASON : WASPacketBase
{
    public REQ_GET_LEAGUE_LAST_SEASON reqData = new REQ_GET_LEAGUE_LAST_SEASON();

    public WAS_GET_LEAGUE_LAST_SEASON()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.GET_LEAGUE_LAST_SEASON;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Request for the user's league. It is the last of the league read requests, all of which share
/// this structure.
/// </summary>
public class WAS_GET_USER_LEAGUE : WASPacketBase
{
    public REQ_GET_USER_LEAGUE reqData = new REQ_GET_USER_LEAGUE();

    public WAS_GET_USER_LEAGUE()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.GET_USER_LEAGUE;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Story step completion request. Init sets _retryCount to 3 and does not call base.Init.
/// </summary>
public class WAS_COMPLETE_STORY_STEP : WASPacketBase
{
    public REQ_COMPLETE_STORY_STEP reqData = new REQ_COMPLETE_STORY_STEP();

    public WAS_COMPLETE_STORY_STEP()
    {
    }

    public override void Init()
    {
        _retryCount = 3;
        reqData.api_id = WASPacket.WASAPI.COMPLETE_STORY_STEP;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }

    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Story box request, with the same _retryCount of 3 and no success hook.
/// </summary>
public class WAS_OPEN_STORY_BOX : WASPacketBase
{
    public REQ_OPEN_STORY_BOX reqData = new REQ_OPEN_STORY_BOX();

    public WAS_OPEN_STORY_BOX()
    {
    }

    public override void Init()
    {
        _retryCount = 3;
        reqData.api_id = WASPacket.WASAPI.OPEN_STORY_BOX;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }

    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }

}

/// <summary>
/// Sponsor fetch request. This class and the other sponsor requests below all call base.Init first
/// and override no success hook.
/// </summary>
public class WAS_GET_SPONSOR : WASPacketBase
{
    public REQ_GET_SPONSOR reqData = new REQ_GET_SPONSOR();

    public WAS_GET_SPONSOR()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.GET_SPONSOR;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Sponsor gun refresh request, structured like the sponsor fetch above.
/// </summary>
public class WAS_REFRESH_SPONSOR_GUN : WASPacketBase
{
    public REQ_REFRESH_SPONSOR_GUN reqData = new REQ_REFRESH_SPONSOR_GUN();

    public WAS_REFRESH_SPONSOR_GUN()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.REFRESH_SPONSOR_GUN;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Request to set the sponsor gun. Init writes only api_id and the user info after base.Init.
/// </summary>
public class WAS_SET_SPONSOR_GUN : WASPacketBase
{
    public REQ_SET_SPONSOR_GUN reqData = new REQ_SET_SPONSOR_GUN();

    public WAS_SET_SPONSOR_GUN()
    { }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.SET_SPONSOR_GUN;
        InitReqDataUserInfo(reqData);


    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }

    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Challenge reward request. Unlike the bingo and job reward requests, it has no PostSuccess
/// override, so no CurrencyUpdated signal is raised here.
/// </summary>
public class WAS_GET_CHALLENGE_REWARD : WASPacketBase
{
    public REQ_GET_CHALLENGE_REWARD reqData = new REQ_GET_CHALLENGE_REWARD();

    public WAS_GET_CHALLENGE_REWARD()
    {
    }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.GET_CHALLENGE_REWARD;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }



    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Request to reset the sponsor reward count, following the sponsor requests' base.Init-first
/// setup.
/// </summary>
public class WAS_RESET_SPONSOR_REWARD_COUNT : WASPacketBase
{
    public REQ_RESET_SPONSOR_REWARD_COUNT reqData = new REQ_RESET_SPONSOR_REWARD_COUNT();

    public WAS_RESET_SPONSOR_REWARD_COUNT()
    { }

    public override void Init()
    {
        base.Init();
        reqData.api_id = WASPacket.WASAPI.RESET_SPONSOR_REWARD_COUNT;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }



    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Match server info request. Init sets _retryCount to 3 and skips base.Init, as the battle user
/// info request below also does.
/// </summary>
public class WAS_GET_MATCH_SERVER_INFO : WASPacketBase
{
    public REQ_GET_MATCH_SERVER_INFO reqData = new REQ_GET_MATCH_SERVER_INFO();

    public WAS_GET_MATCH_SERVER_INFO()
    {
    }

    public override void Init()
    {
        // _retryCount is written before api_id and the user info; each Init call sets it back to
        // 3.
        _retryCount = 3;
        reqData.api_id = WASPacket.WASAPI.GET_MATCH_SERVER_INFO;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }


    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}

/// <summary>
/// Battle user info request, using the same _retryCount of 3 as the match server info request.
/// </summary>
public class WAS_GET_BATTLE_USER_INFO : WASPacketBase
{
    public REQ_GET_BATTLE_USER_INFO reqData = new REQ_GET_BATTLE_USER_INFO();

    public WAS_GET_BATTLE_USER_INFO()
    {
    }

    public override void Init()
    {
        _retryCount = 3;
        reqData.api_id = WASPacket.WASAPI.GET_BATTLE_USER_INFO;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true)
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }

    public override void Recv()
    {
        base.Recv();
        EraseMe();

    }
}
