/*
 * Sends INAPP_RESTORE_APPLE with a REQ_INAPP_RESTORE_APPLE payload. Init calls base.Init first,
 * then tags reqData, then runs InitReqDataUserInfo, and Recv finishes with EraseMe.
 */
using UnityEngine;

public class WAS_INAPP_RESTORE_APPLE : WASPacketBase 
{
    public REQ_INAPP_RESTORE_APPLE reqData = new REQ_INAPP_RESTORE_APPLE();

    public WAS_INAPP_RESTORE_APPLE()
        : base()
    { 
    }
    
    public override void Init() 
    {
		base.Init();

        reqData.api_id = WASPacket.WASAPI.INAPP_RESTORE_APPLE;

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
