/*
 * Requests GET_ADS. reqData is a field created once per packet object, so Init and Send both work
 * on that same REQ_GET_ADS instance.
 */
using UnityEngine;

public class WAS_GET_ADS : WASPacketBase 
{
    public REQ_GET_ADS reqData = new REQ_GET_ADS();
    
    public WAS_GET_ADS()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.GET_ADS;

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
