/*
 * Defines request packets for character, car, gun, talent reset, talent apply, talent page, job
 * level and language changes. Each follows the base sequence: Init stamps the api id and account
 * data, Send copies reqData into requestData, and Recv runs the base handlers and then reserves
 * removal. Six of the eight broadcast RadioStation.MyATKChanged from PostSuccess, which runs only
 * after a successful reply. LEVEL_UP_JOB_LEVEL and CHANGE_LANGUAGE send no notification.
 */
using MasterData;
using LitJson;

public class WAS_CHANGE_CHARACTER : WASPacketBase
{
  public REQ_CHANGE_CHARACTER reqData = new REQ_CHANGE_CHARACTER();

  public WAS_CHANGE_CHARACTER ()
  {
  }
  
  /// <summary>
  /// This Init neither calls base.Init nor sets a count, so _retryCount stays 0 for this packet.
  /// </summary>
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.CHANGE_CHARACTER;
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
  /// This runs after the success event and only on success, so MyATKChanged listeners hear of the
  /// change only once the reply reads as successful.
  /// </summary>
  public override void PostSuccess ()
  {
    RadioStation.MyATKChanged ();
  }
}

public class WAS_CHANGE_CAR : WASPacketBase
{
  public REQ_CHANGE_CAR reqData = new REQ_CHANGE_CAR();

  public WAS_CHANGE_CAR ()
  {
  }
  
  public override void Init ()
  {
    // base.Init sets _retryCount to 3 before the request is stamped.
    base.Init();
    reqData.api_id = WASPacket.WASAPI.CHANGE_CAR;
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
    RadioStation.MyATKChanged ();
  }
}

public class WAS_EQUIP_GUN : WASPacketBase
{
  public REQ_EQUIP_GUN reqData = new REQ_EQUIP_GUN();

  public WAS_EQUIP_GUN ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.EQUIP_GUN;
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
    RadioStation.MyATKChanged ();
  }
}

public class WAS_RESET_TALENT : WASPacketBase
{
  public REQ_RESET_TALENT reqData = new REQ_RESET_TALENT();

  public WAS_RESET_TALENT ()
  {
  }
  
  public override void Init ()
  {
    // The retry count is set directly to the same 3 that base.Init would give.
    _retryCount = 3;
    reqData.api_id = WASPacket.WASAPI.RESET_TALENT;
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
    RadioStation.MyATKChanged ();
  }
}

public class WAS_APPLY_TALENT : WASPacketBase
{
  public REQ_APPLY_TALENT reqData = new REQ_APPLY_TALENT();

  public WAS_APPLY_TALENT ()
  {
  }
  
  public override void Init ()
  {
    _retryCount = 3;
    reqData.api_id = WASPacket.WASAPI.APPLY_TALENT;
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
    RadioStation.MyATKChanged ();
  }
}

public class WAS_SELECT_TALENT_PAGE : WASPacketBase
{
  public REQ_SELECT_TALENT_PAGE reqData = new REQ_SELECT_TALENT_PAGE();

  public WAS_SELECT_TALENT_PAGE ()
  {
  }
  
  public override void Init ()
  {
    base.Init();
    reqData.api_id = WASPacket.WASAPI.SELECT_TALENT_PAGE;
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
    RadioStation.MyATKChanged ();
  }
}

/// <summary>
/// There is no PostSuccess override, so a successful level-up sends no RadioStation notice. Init
/// leaves _retryCount at 0.
/// </summary>
public class WAS_LEVEL_UP_JOB_LEVEL : WASPacketBase
{
  public REQ_LEVEL_UP_JOB_LEVEL reqData = new REQ_LEVEL_UP_JOB_LEVEL();

  public WAS_LEVEL_UP_JOB_LEVEL ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.LEVEL_UP_JOB_LEVEL;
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

/// <summary>
/// As with the job level, only the base success path runs, and Init leaves _retryCount at 0.
/// </summary>
public class WAS_CHANGE_LANGUAGE : WASPacketBase
{
  public REQ_CHANGE_LANGUAGE reqData = new REQ_CHANGE_LANGUAGE();

  public WAS_CHANGE_LANGUAGE ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.CHANGE_LANGUAGE;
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
