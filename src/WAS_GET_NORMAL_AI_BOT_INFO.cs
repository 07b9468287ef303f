/*
 * Requests GET_NORMAL_AI_BOT_INFO through the usual Init, Send and Recv steps.
 */
using UnityEngine;

public class WAS_GET_NORMAL_AI_BOT_INFO : WASPacketBase 
{
    public REQ_GET_NORMAL_AI_BOT_INFO reqData = new REQ_GET_NORMAL_AI_BOT_INFO();
    
    public WAS_GET_NORMAL_AI_BOT_INFO()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.GET_NORMAL_AI_BOT_INFO;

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

    /// <summary>
    /// Only calls the base version, so network error handling is the same as for packets that do
    /// not override it.
    /// </summary>
    public override void SetDefaultNetErrFunction() 
    {
        base.SetDefaultNetErrFunction();
        
    }
}
