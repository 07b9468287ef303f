/*
 * Sends JOIN_CHALLENGE and serves as the base of WAS_GET_CHALLEGNE_ONCE_REWARD,
 * WAS_GET_CHALLENGE_BOX_REWARD and WAS_START_CHALLENGE_BATTLE. Those classes reuse its reqData,
 * Send and Recv and override Init.
 */
using UnityEngine;

public class WAS_JOIN_CHALLENGE : WASPacketBase 
{
    public REQ_JOIN_CHALLENGE reqData = new REQ_JOIN_CHALLENGE();
    
    public WAS_JOIN_CHALLENGE()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.JOIN_CHALLENGE;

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
