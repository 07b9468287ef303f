/*
 * Sends SWAP_GUN_LEVEL with a REQ_SWAP_GUN_LEVEL payload, following the Init, Send and Recv steps
 * of the other packets. Recv ends with EraseMe.
 */
using UnityEngine;

public class WAS_SWAP_GUN_LEVEL : WASPacketBase 
{
    public REQ_SWAP_GUN_LEVEL reqData = new REQ_SWAP_GUN_LEVEL();

    public WAS_SWAP_GUN_LEVEL()
        : base()
    { 
    }
    
    public override void Init() 
    {
		
        reqData.api_id = WASPacket.WASAPI.SWAP_GUN_LEVEL;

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
