/*
 * Sends GET_FREEBOX. Init does not call base.Init, so only the API id and InitReqDataUserInfo
 * prepare reqData before Send.
 */
using UnityEngine;

public class WAS_GET_FREEBOX : WASPacketBase 
{
    public REQ_GET_FREEBOX reqData = new REQ_GET_FREEBOX();
    
    public WAS_GET_FREEBOX()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.GET_FREEBOX;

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
