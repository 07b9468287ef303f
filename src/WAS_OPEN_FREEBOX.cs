/*
 * Sends OPEN_FREEBOX with a REQ_OPEN_FREEBOX payload. The packet calls EraseMe only after
 * base.Recv has returned.
 */
using UnityEngine;

public class WAS_OPEN_FREEBOX : WASPacketBase 
{
    public REQ_OPEN_FREEBOX reqData = new REQ_OPEN_FREEBOX();

    public WAS_OPEN_FREEBOX()
        : base()
    { 
    }
    
    public override void Init() 
    {

        reqData.api_id = WASPacket.WASAPI.OPEN_FREEBOX;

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
