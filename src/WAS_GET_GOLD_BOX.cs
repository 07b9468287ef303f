/*
 * Standard packet for GET_GOLD_BOX: Init tags reqData, Send passes it on as requestData, and Recv
 * runs base.Recv followed by EraseMe.
 */
using UnityEngine;

public class WAS_GET_GOLD_BOX : WASPacketBase 
{
    public REQ_GET_GOLD_BOX reqData = new REQ_GET_GOLD_BOX();
    
    public WAS_GET_GOLD_BOX()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.GET_GOLD_BOX;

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
