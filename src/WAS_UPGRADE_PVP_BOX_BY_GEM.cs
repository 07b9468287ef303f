/*
 * Sends UPGRADE_PVP_BOX_BY_GEM, whose API id and payload differ from WAS_UPGRADE_PVP_BOX although
 * the code is otherwise the same. Recv calls EraseMe after base.Recv.
 */
using UnityEngine;

public class WAS_UPGRADE_PVP_BOX_BY_GEM : WASPacketBase 
{
    public REQ_UPGRADE_PVP_BOX_BY_GEM reqData = new REQ_UPGRADE_PVP_BOX_BY_GEM();

    public WAS_UPGRADE_PVP_BOX_BY_GEM()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.UPGRADE_PVP_BOX_BY_GEM;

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
