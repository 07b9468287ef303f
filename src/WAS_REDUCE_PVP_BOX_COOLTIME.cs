/*
 * Sends REDUCE_PVP_BOX_COOLTIME using a REQ_REDUCE_PVP_BOX_COOLTIME payload. Fields beyond the
 * common ones come from that type, while Init sets api_id and runs InitReqDataUserInfo.
 */
using UnityEngine;

public class WAS_REDUCE_PVP_BOX_COOLTIME : WASPacketBase 
{
    public REQ_REDUCE_PVP_BOX_COOLTIME reqData = new REQ_REDUCE_PVP_BOX_COOLTIME();
    
    public WAS_REDUCE_PVP_BOX_COOLTIME()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.REDUCE_PVP_BOX_COOLTIME;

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
