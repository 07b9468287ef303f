/*
 * Packet for INAPP_GET_ITEM_GOOGLE. Unlike most packets here, its Init starts with base.Init
 * before tagging reqData and calling InitReqDataUserInfo.
 */
using UnityEngine;

public class WAS_INAPP_GET_ITEM_GOOGLE : WASPacketBase 
{
    public REQ_INAPP_GET_ITEM_GOOGLE reqData = new REQ_INAPP_GET_ITEM_GOOGLE();
    
    public WAS_INAPP_GET_ITEM_GOOGLE()
        : base()
    { 
    }
    
    public override void Init() 
    {
		base.Init();

        reqData.api_id = WASPacket.WASAPI.INAPP_GET_ITEM_GOOGLE;

        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true) 
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }
    
    public override void Recv() 
    {
        // EraseMe runs only after base.Recv has returned.
        base.Recv();
        EraseMe();
    }
}
