/*
 * Packet for END_FRIENDLY_BATTLE following the shared WASPacketBase pattern with a
 * REQ_END_FRIENDLY_BATTLE payload.
 */
using UnityEngine;

public class WAS_END_FRIENDLY_BATTLE : WASPacketBase 
{
    public REQ_END_FRIENDLY_BATTLE reqData = new REQ_END_FRIENDLY_BATTLE();

    public WAS_END_FRIENDLY_BATTLE()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.END_FRIENDLY_BATTLE;

        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true) 
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }

    public override void Recv() 
    {
        // The base handling runs first, and EraseMe is the last step of Recv.
        base.Recv();
        EraseMe();
    }
}
