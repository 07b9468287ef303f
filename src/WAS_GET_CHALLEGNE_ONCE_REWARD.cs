/*
 * Reuses WAS_JOIN_CHALLENGE's payload, Send and Recv. It changes only the API id and adds a
 * currency notice in PostSuccess.
 */
using UnityEngine;

public class WAS_GET_CHALLEGNE_ONCE_REWARD : WAS_JOIN_CHALLENGE 
{
    public WAS_GET_CHALLEGNE_ONCE_REWARD()
        : base()
    {
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.GET_CHALLEGNE_ONCE_REWARD;

        InitReqDataUserInfo(reqData);
    }

    public override void PostSuccess() 
    {
		RadioStation.CurrencyUpdated ();
    }   
}
