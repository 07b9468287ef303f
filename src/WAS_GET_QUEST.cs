/*
 * Fetches GET_QUEST with a REQ_GET_QUEST payload. Send sets requestData to reqData before calling
 * base.Send, and Recv calls EraseMe once base.Recv returns.
 */
using UnityEngine;

public class WAS_GET_QUEST : WASPacketBase 
{
    public REQ_GET_QUEST reqData = new REQ_GET_QUEST();

    public WAS_GET_QUEST()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.GET_QUEST;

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
