/*
 * Requests GET_CHALLENGE with a bare REQ_Base payload, so the request carries only the common
 * fields: api_id, account_idx and ts.
 */
using UnityEngine;

public class WAS_GET_CHALLENGE_LIST : WASPacketBase 
{
    public REQ_Base reqData = new REQ_Base();

    public WAS_GET_CHALLENGE_LIST()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.GET_CHALLENGE;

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
