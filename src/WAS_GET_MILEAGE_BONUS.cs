/*
 * Packet for GET_MILEAGE_BONUS. Its Init, Send and Recv bodies match the other single-request
 * packets, and only the payload type and API id differ.
 */
using UnityEngine;

public class WAS_GET_MILEAGE_BONUS : WASPacketBase 
{
    public REQ_GET_MILEAGE_BONUS reqData = new REQ_GET_MILEAGE_BONUS();
    
    public WAS_GET_MILEAGE_BONUS()
        : base()
    { 
    }
    
    public override void Init() 
    {

        reqData.api_id = WASPacket.WASAPI.GET_MILEAGE_BONUS;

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
