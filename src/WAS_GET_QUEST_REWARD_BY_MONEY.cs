/*
 * Sends GET_QUEST_REWARD_BY_MONEY with a REQ_GET_QUEST_REWARD_BY_MONEY payload, following the
 * Init, Send and Recv pattern. Recv calls base.Recv and then EraseMe.
 */
using UnityEngine;

public class WAS_GET_QUEST_REWARD_BY_MONEY : WASPacketBase 
{
    public REQ_GET_QUEST_REWARD_BY_MONEY reqData = new REQ_GET_QUEST_REWARD_BY_MONEY();
    
    public WAS_GET_QUEST_REWARD_BY_MONEY()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.GET_QUEST_REWARD_BY_MONEY;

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
