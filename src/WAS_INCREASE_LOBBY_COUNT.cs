/*
 * Sends INCREASE_LOBBY_COUNT with a REQ_INCREASE_LOBBY_COUNT payload. Send passes it to the base
 * through requestData, and the packet calls EraseMe after base.Recv.
 */
using UnityEngine;

public class WAS_INCREASE_LOBBY_COUNT : WASPacketBase 
{
    public REQ_INCREASE_LOBBY_COUNT reqData = new REQ_INCREASE_LOBBY_COUNT();
    
    public WAS_INCREASE_LOBBY_COUNT()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.INCREASE_LOBBY_COUNT;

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
