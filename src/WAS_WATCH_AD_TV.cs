/*
 * Sends WATCH_AD_TV with a REQ_WATCH_AD_TV payload. Send points requestData at reqData before
 * calling base.Send, and Recv runs base.Recv and then EraseMe.
 */
using UnityEngine;

public class WAS_WATCH_AD_TV : WASPacketBase 
{
    public REQ_WATCH_AD_TV reqData = new REQ_WATCH_AD_TV();
    
    public WAS_WATCH_AD_TV()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.WATCH_AD_TV;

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
