/*
 * Sends a REQ_INAPP_GET_ITEM payload under the INAPP_GET_ITEM_APPLE API id.
 */
using UnityEngine;

public class WAS_INAPP_GET_ITEM : WASPacketBase 
{
    public REQ_INAPP_GET_ITEM reqData = new REQ_INAPP_GET_ITEM();
    
    public WAS_INAPP_GET_ITEM()
        : base()
    { 
    }
    
    public override void Init() 
    {
		// base.Init runs before reqData is tagged, so the base setup comes ahead of this packet's
		// own.
		base.Init();

        reqData.api_id = WASPacket.WASAPI.INAPP_GET_ITEM_APPLE;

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
