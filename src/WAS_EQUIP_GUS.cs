/*
 * Sends a REQ_EQUIP_GUNS payload tagged with the EQUIP_CHALLENGE_GUN API id through the base
 * packet's Init and Send steps. Recv calls base.Recv, then EraseMe.
 */
using UnityEngine;

public class WAS_EQUIP_GUS : WASPacketBase 
{
    public REQ_EQUIP_GUNS reqData = new REQ_EQUIP_GUNS();

    public WAS_EQUIP_GUS()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.EQUIP_CHALLENGE_GUN;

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
