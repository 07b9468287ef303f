/*
 * Mirrors WAS_INAPP_RESTORE_APPLE step for step but uses REQ_INAPP_RESTORE_GOOGLE and the
 * INAPP_RESTORE_GOOGLE id. Its Init also begins with base.Init.
 */
using UnityEngine;

public class WAS_INAPP_RESTORE_GOOGLE : WASPacketBase 
{
    public REQ_INAPP_RESTORE_GOOGLE reqData = new REQ_INAPP_RESTORE_GOOGLE();
    
    public WAS_INAPP_RESTORE_GOOGLE()
        : base()
    { 
    }
    
    public override void Init() 
    {
		base.Init();

        reqData.api_id = WASPacket.WASAPI.INAPP_RESTORE_GOOGLE;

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
