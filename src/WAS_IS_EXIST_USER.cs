/*
 * Sends IS_EXIST_USER with a REQ_IS_EXIST_USER payload that Init prepares and Send forwards. Recv
 * calls EraseMe after base.Recv.
 */
using UnityEngine;

public class WAS_IS_EXIST_USER : WASPacketBase 
{
    public REQ_IS_EXIST_USER reqData = new REQ_IS_EXIST_USER();
    
    public WAS_IS_EXIST_USER()
        : base()
    { 
    }
    
    public override void Init() 
    {

        reqData.api_id = WASPacket.WASAPI.IS_EXIST_USER;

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
