/*
 * Sends RESTART_ACCOUNT with a REQ_RESTART_ACCOUNT payload through the usual Init, Send and Recv
 * sequence.
 */
using UnityEngine;

public class WAS_RESTART_ACCOUNT : WASPacketBase
{
    public REQ_RESTART_ACCOUNT reqData = new REQ_RESTART_ACCOUNT();

    public WAS_RESTART_ACCOUNT() 
        : base()
    { 
    }

    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.RESTART_ACCOUNT;
        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true) 
    {
        // The base class is given the payload through requestData before base.Send is called.
        requestData = reqData;
        base.Send(loadingIndicator);
    }

    public override void Recv() 
    {
        base.Recv();
        EraseMe();
    }
}
