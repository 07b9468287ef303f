/*
 * Wraps the REFRESH_CHALLENGE_GUN call with a REQ_REFRESH_CHALLENGE_GUN payload. Init tags and
 * prepares reqData, Send forwards it as requestData, and Recv defers to the base and then calls
 * EraseMe.
 */
using UnityEngine;

public class WAS_EREFRESH_CHALLENGE_GUN : WASPacketBase 
{
    public REQ_REFRESH_CHALLENGE_GUN reqData = new REQ_REFRESH_CHALLENGE_GUN();
    
    public WAS_EREFRESH_CHALLENGE_GUN()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.REFRESH_CHALLENGE_GUN;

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
