/*
 * Sends UPGRADE_PVP_BOX using a REQ_UPGRADE_PVP_BOX payload. Init sets the API id and runs
 * InitReqDataUserInfo, then Send hands reqData to base.Send.
 */
using UnityEngine;

public class WAS_UPGRADE_PVP_BOX : WASPacketBase 
{
    public REQ_UPGRADE_PVP_BOX reqData = new REQ_UPGRADE_PVP_BOX();
    public WAS_UPGRADE_PVP_BOX()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.UPGRADE_PVP_BOX;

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
