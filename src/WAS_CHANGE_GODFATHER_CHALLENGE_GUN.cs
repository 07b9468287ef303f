/*
 * Packet for the CHANGE_GODFATHER_CHALLENGE_GUN call: Init tags reqData with that API id and runs
 * InitReqDataUserInfo on it, and Send then passes it on as requestData.
 */
using UnityEngine;

public class WAS_CHANGE_GODFATHER_CHALLENGE_GUN : WASPacketBase 
{
    public REQ_CHANGE_GODFATHER_CHALLENGE_GUN reqData = new REQ_CHANGE_GODFATHER_CHALLENGE_GUN();
    
    public WAS_CHANGE_GODFATHER_CHALLENGE_GUN()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.CHANGE_GODFATHER_CHALLENGE_GUN;

        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true) 
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }

    public override void Recv() 
    {
        // base.Recv finishes before EraseMe is called.
        base.Recv();
        EraseMe();
    }
}
