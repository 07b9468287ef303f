/*
 * Same Init, Send and Recv sequence as the other packets, bound to END_NORMAL_BATTLE_AI with a
 * REQ_END_NORMAL_BATTLE_AI payload.
 */
using UnityEngine;

public class WAS_END_NORMAL_BATTLE_AI : WASPacketBase 
{
    public REQ_END_NORMAL_BATTLE_AI reqData = new REQ_END_NORMAL_BATTLE_AI();

    public WAS_END_NORMAL_BATTLE_AI()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.END_NORMAL_BATTLE_AI;

        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true) 
    {
        // Points the base's requestData at this payload, then delegates to base.Send.
        requestData = reqData;
        base.Send(loadingIndicator);
    }

    public override void Recv() 
    {
        base.Recv();
        EraseMe();
    }
}
