/*
 * Sends INAPP_REQUEST_CANCLE. Unlike INAPP_REQUEST, its Init does not call base.Init, so only the
 * API id and InitReqDataUserInfo prepare reqData.
 */
using UnityEngine;

public class WAS_INAPP_REQUEST_CANCLE : WASPacketBase 
{
    public REQ_INAPP_REQUEST_CANCLE reqData = new REQ_INAPP_REQUEST_CANCLE();
    
    public WAS_INAPP_REQUEST_CANCLE()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.INAPP_REQUEST_CANCLE;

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
