/*
 * Issues a CHECK_NORMAL_BATTLE_OPEN request. Send does not set api_id itself, so Init is called
 * first to tag reqData and pass it through InitReqDataUserInfo.
 */
using UnityEngine;

public class WAS_CHECK_NORMAL_BATTLE_OPEN : WASPacketBase 
{
    public REQ_CHECK_NORMAL_BATTLE_OPEN reqData = new REQ_CHECK_NORMAL_BATTLE_OPEN();

    public WAS_CHECK_NORMAL_BATTLE_OPEN()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.CHECK_NORMAL_BATTLE_OPEN;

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
