/*
 * Sends END_CHALLENGE_BATTLE using reqData, created with the packet, as the payload. Init sets its
 * API id, Send passes it on through requestData, and Recv ends with EraseMe.
 */
using UnityEngine;

public class WAS_END_CHALLENGE_BATTLE : WASPacketBase 
{
    public REQ_END_CHALLENGE_BATTLE reqData = new REQ_END_CHALLENGE_BATTLE();
    
    public WAS_END_CHALLENGE_BATTLE()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.END_CHALLENGE_BATTLE;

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
