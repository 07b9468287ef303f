/*
 * Queries GET_FRIENDLY_BATTLE_USER_INFO. reqData is public, so its fields can be set on the
 * instance between Init and Send. Send then assigns it to requestData and calls base.Send.
 */
using UnityEngine;

public class WAS_GET_FRIENDLY_BATTLE_USER_INFO : WASPacketBase 
{
    public REQ_GET_FRIENDLY_BATTLE_USER_INFO reqData = new REQ_GET_FRIENDLY_BATTLE_USER_INFO();

    public WAS_GET_FRIENDLY_BATTLE_USER_INFO()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.GET_FRIENDLY_BATTLE_USER_INFO;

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
