/*
 * Fetches GET_CHALLENGE_BATTLE_USER_INFO with a REQ_GET_BATTLE_USER_INFO payload. Init tags
 * reqData and runs InitReqDataUserInfo, Send passes it to the base, and Recv ends with EraseMe.
 */
using UnityEngine;

public class WAS_GET_CHALLENGE_BATTLE_USER_INFO : WASPacketBase 
{
    public REQ_GET_BATTLE_USER_INFO reqData = new REQ_GET_BATTLE_USER_INFO();

    public WAS_GET_CHALLENGE_BATTLE_USER_INFO()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.GET_CHALLENGE_BATTLE_USER_INFO;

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
