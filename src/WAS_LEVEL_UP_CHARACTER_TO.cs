/*
 * Sends LEVEL_UP_CHARACTER_TO with the same steps as WAS_LEVEL_UP_CAR_TO, using its own payload
 * and API id. Init tags reqData and Send does not, so Init comes before Send.
 */
using UnityEngine;

public class WAS_LEVEL_UP_CHARACTER_TO : WASPacketBase 
{
    public REQ_LEVEL_UP_CHARACTER_TO reqData = new REQ_LEVEL_UP_CHARACTER_TO();
    
    public WAS_LEVEL_UP_CHARACTER_TO()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.LEVEL_UP_CHARACTER_TO;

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
