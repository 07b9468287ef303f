/*
 * Defines request packets for mail, agit changes, login rewards, and gun and gun-addon equip or
 * level-up, all using the base Init, Send and Recv sequence. The three level-up packets,
 * LEVEL_UP_GUN, LEVEL_UP_GUN_TO and LEVEL_UP_GUN_ADDON, call RadioStation.CurrencyUpdated after a
 * successful reply; the others add nothing to the success path. Seven Inits call base.Init for a
 * retry count of 3, while RECEIVE_MAIL, LEVEL_UP_GUN and LEVEL_UP_GUN_TO leave it at 0.
 */
using MasterData;
using LitJson;

public class WAS_GET_MAILBOX : WASPacketBase
{
  public REQ_GET_MAILBOX reqData = new REQ_GET_MAILBOX();

  public WAS_GET_MAILBOX ()
  {
  }
  
  public override void Init ()
  {
    // base.Init runs first so the retry count is 3 before InitReqDataUserInfo stamps the request.
    base.Init();
    reqData.api_id = WASPacket.WASAPI.GET_MAILBOX;
    InitReqDataUserInfo (reqData);
  }
  
  public override void Send (bool loadingIndicator = true)
  {
    requestData = reqData;
    base.Send (loadingIndicator);
  }
  
  public override void Recv ()
  {
    base.Recv ();
    // EraseMe comes after base.Recv so that removal is reserved only once the reply has gone
    // through every handler.
    EraseMe ();
  }
}

public class WAS_RECEIVE_MAIL : WASPacketBase
{
  public REQ_RECEIVE_MAIL reqData = new REQ_RECEIVE_MAIL();

  public WAS_RECEIVE_MAIL ()
  {
  }
  
  public override void Init ()
  {
    // This Init skips base.Init and sets no count, so _retryCount stays 0 and DecreaseRetryCount
    // returns false on its first call.
    reqData.api_id = WASPacket.WASAPI.RECEIVE_MAIL;
    InitReqDataUserInfo (reqData);
  }
  
  public override void Send (bool loadingIndicator = true)
  {
    requestData = reqData;
    base.Send (loadingIndicator);
  }
  
  public override void Recv ()
  {
    base.Recv ();
    EraseMe ();
  }
}

public class WAS_CHANGE_AGIT : WASPacketBase
{
  public REQ_CHANGE_AGIT reqData = new REQ_CHANGE_AGIT();

  public WAS_CHANGE_AGIT ()
  {
  }
  
  public override void Init ()
  {
    base.Init();
    reqData.api_id = WASPacket.WASAPI.CHANGE_AGIT;
    InitReqDataUserInfo (reqData);
  }
  
  public override void Send (bool loadingIndicator = true)
  {
    requestData = reqData;
    base.Send (loadingIndicator);
  }
  
  public override void Recv ()
  {
    base.Recv ();
    EraseMe ();
  }
}

public class WAS_GET_LOGIN_REWARD : WASPacketBase
{
  public REQ_GET_LOGIN_REWARD reqData = new REQ_GET_LOGIN_REWARD();

  public WAS_GET_LOGIN_REWARD ()
  {
  }
  
  public override void Init ()
  {
    base.Init();
    reqData.api_id = WASPacket.WASAPI.GET_LOGIN_REWARD;
    InitReqDataUserInfo (reqData);
  }
  
  public override void Send (bool loadingIndicator = true)
  {
    requestData = reqData;
    base.Send (loadingIndicator);
  }
  
  public override void Recv ()
  {
    base.Recv ();
    EraseMe ();
  }
}

public class WAS_GET_LOGIN_REWARD_ITEM : WASPacketBase
{
  public REQ_GET_LOGIN_REWARD_ITEM reqData = new REQ_GET_LOGIN_REWARD_ITEM();

  public WAS_GET_LOGIN_REWARD_ITEM ()
  {
  }
  
  public override void Init ()
  {
    base.Init();
    reqData.api_id = WASPacket.WASAPI.GET_LOGIN_REWARD_ITEM;
    InitReqDataUserInfo (reqData);
  }
  
  public override void Send (bool loadingIndicator = true)
  {
    requestData = reqData;
    base.Send (loadingIndicator);
  }
  
  public override void Recv ()
  {
    base.Recv ();
    EraseMe ();
  }
}

public class WAS_LEVEL_UP_GUN : WASPacketBase
{
  public REQ_LEVEL_UP_GUN reqData = new REQ_LEVEL_UP_GUN();

  public WAS_LEVEL_UP_GUN ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.LEVEL_UP_GUN;
    InitReqDataUserInfo (reqData);
  }
  
  public override void Send (bool loadingIndicator = true)
  {
    requestData = reqData;
    base.Send (loadingIndicator);
  }
  
  public override void Recv ()
  {
    base.Recv ();
    EraseMe ();
  }
  
  /// <summary>
  /// The currency notice is sent only on success, after the success event handlers have run.
  /// </summary>
  public override void PostSuccess ()
  {
    RadioStation.CurrencyUpdated ();  
  }
}

public class WAS_LEVEL_UP_GUN_TO : WASPacketBase
{
  public REQ_LEVEL_UP_GUN_TO reqData = new REQ_LEVEL_UP_GUN_TO();

  public WAS_LEVEL_UP_GUN_TO ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.LEVEL_UP_GUN_TO;
    InitReqDataUserInfo (reqData);
  }
  
  public override void Send (bool loadingIndicator = true)
  {
    requestData = reqData;
    base.Send (loadingIndicator);
  }
  
  public override void Recv ()
  {
    base.Recv ();
    EraseMe ();
  }
  
  public override void PostSuccess ()
  {
    RadioStation.CurrencyUpdated ();
  }
}

public class WAS_EQUIP_GUN_ADDON : WASPacketBase
{
  public REQ_EQUIP_GUN_ADDON reqData = new REQ_EQUIP_GUN_ADDON();

  public WAS_EQUIP_GUN_ADDON ()
  {
  }
  
  public override void Init ()
  {
    base.Init();
    reqData.api_id = WASPacket.WASAPI.EQUIP_GUN_ADDON;
    InitReqDataUserInfo (reqData);
  }
  
  public override void Send (bool loadingIndicator = true)
  {
    requestData = reqData;
    base.Send (loadingIndicator);
  }
  
  public override void Recv ()
  {
    base.Recv ();
    EraseMe ();
  }
}

public class WAS_UNEQUIP_GUN_ADDON : WASPacketBase
{
  public REQ_UNEQUIP_GUN_ADDON reqData = new REQ_UNEQUIP_GUN_ADDON();

  public WAS_UNEQUIP_GUN_ADDON ()
  {
  }
  
  public override void Init ()
  {
    base.Init();
    reqData.api_id = WASPacket.WASAPI.UNEQUIP_GUN_ADDON;
    InitReqDataUserInfo (reqData);
  }
  
  public override void Send (bool loadingIndicator = true)
  {
    requestData = reqData;
    base.Send (loadingIndicator);
  }
  
  public override void Recv ()
  {
    base.Recv ();
    EraseMe ();
  }
}

public class WAS_LEVEL_UP_GUN_ADDON : WASPacketBase
{
  public REQ_LEVEL_UP_GUN_ADDON reqData = new REQ_LEVEL_UP_GUN_ADDON();

  public WAS_LEVEL_UP_GUN_ADDON ()
  {
  }
  
  public override void Init ()
  {
    base.Init();
    reqData.api_id = WASPacket.WASAPI.LEVEL_UP_GUN_ADDON;
    InitReqDataUserInfo (reqData);
  }
  
  public override void Send (bool loadingIndicator = true)
  {
    requestData = reqData;
    base.Send (loadingIndicator);
  }
  
  public override void Recv ()
  {
    base.Recv ();
    EraseMe ();
  }
  
  public override void PostSuccess ()
  {
    // This is the third of the level-up packets that announce a currency change; the equip and
    // unequip addon packets do not.
    RadioStation.CurrencyUpdated ();
  }
}
