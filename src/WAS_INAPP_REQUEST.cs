/*
 * Sends INAPP_REQUEST with a REQ_INAPP_REQUEST payload.
 */
using UnityEngine;

public class WAS_INAPP_REQUEST : WASPacketBase 
{
    public REQ_INAPP_REQUEST reqData = new REQ_INAPP_REQUEST();
    
    public WAS_INAPP_REQUEST()
        : base()
    { 
    }
    
    public override void Init() 
    {
        // Calls the base Init ahead of the packet-specific setup. Removing it would skip whatever
        // WASPacketBase.Init does.
        base.Init();

        reqData.api_id = WASPacket.WASAPI.INAPP_REQUEST;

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
