/*
 * Defines a packet object that carries one server request and its reply, plus one subclass per
 * API. Constructing a packet registers it with WASClient, attaches default handlers through
 * virtual setters, and runs the virtual Init, which in subclasses stamps the api id, account index
 * and timestamp onto the request. Send puts the request into requestData and passes the packet to
 * WASClient. Recv reads the reply through the read handler, then takes the success path (success
 * event, then PostSuccess) or the error handler. Subclasses finish Recv with EraseMe, which
 * reserves their removal from WASClient.
 */
using System;
using MasterData;
using LitJson;
using MafiaDebug;
using Singleton;

/// <summary>
/// Subclasses add a typed reqData field and override Init, Send and Recv; the handler delegates
/// decide how the reply is read and reported.
/// </summary>
public class WASPacketBase
{
  /// <summary>
  /// The finalizer drops every handler the packet holds: the three events and both error actions.
  /// </summary>
  ~WASPacketBase ()
  {
    resReadWasDataFn = null;
    resReadWasCustomDataFn = null;
    resWasDataSuccessFn = null;
    resWasDataErrorFn = null;

    resNetErrorFn = null;
  }

  /// <summary>
  /// Send stores this flag and Recv reads it, so Recv hides the indicator only if this packet
  /// showed it.
  /// </summary>
  public bool                 useLoadingIndicator;

  public int                  UID;
  public WASPacket.WASAPI     API_ID;

  /// <summary>
  /// WASClient sends requestData; each subclass copies its reqData into it in Send. The default
  /// network-error handler shows responseData as text.
  /// </summary>
  public object               requestData;
  public object               responseData;
  public JsonData             responseJsonData;

  // Error 핸들러.
  public Action<WASObject_Error>   resWasDataErrorFn;  
  /// <summary>
  /// The default handler ignores its argument and uses this packet's own responseData.
  /// </summary>
  public Action<WASPacketBase> resNetErrorFn;

  /// <summary>
  /// Counts the tries left and is used by DecreaseRetryCount. The field starts at 0 until an Init
  /// assigns it.
  /// </summary>
  protected int               _retryCount;

  // Common
  public WASPacketBase()
  {
    Singleton<WASClient>.Instance.Add(this);

    // These setters are virtual, so a subclass can replace or add to a default handler; WAS_LOGIN
    // does this for custom data.
    SetDefaultWASErrFunction();
    SetDefaultNetErrFunction();
    SetDefaultWasReadFunction();
    SetDefaultReadWasCustomDataFuntion();
    SetDefaultWasDataSuccessFunction();

    // Init is virtual and runs from this base constructor. C# has already run the subclass's field
    // initializers (its reqData) but not its constructor body.
    Init();
  }

  /// <summary>
  /// These are the handler signatures for the events below. Both read kinds return a WasDataResult
  /// that picks the success or error branch.
  /// </summary>
  public delegate WasDataResult ReadWasCustomData(JsonReader _reader, string _str);
  public delegate WasDataResult ReadWasData(WASPacketBase value);
  public delegate void ReadWasDataSuccess(WASPacketBase value);

  public event ReadWasData          resReadWasDataFn;
  public event ReadWasCustomData    resReadWasCustomDataFn;
  public event ReadWasDataSuccess   resWasDataSuccessFn;

  public virtual  void SetDefaultWASErrFunction()
  {
    resWasDataErrorFn += (p) =>    WASFunctions.ResWASPacket_Default_Error(p);
  }
  public virtual void SetDefaultNetErrFunction()
  {
    // Because the lambda reads responseData, the wait message reflects whatever this packet last
    // stored there.
    resNetErrorFn += (p) => Singleton<CEO>.Instance.ShowWaitForServer(responseData.ToString());
  }

  public virtual void SetDefaultWasReadFunction()
  {
    // The default reader passes this packet to WASFunctions, and its WasDataResult decides which
    // branch Recv takes.
    resReadWasDataFn += (p) => WASFunctions.ResWASPacket_Defulat_ReadData(this);
  }
  /// <summary>
  /// This is empty by default, so ProcessWasCustomData reports success for every field unless a
  /// subclass attaches a handler.
  /// </summary>
  public virtual void SetDefaultReadWasCustomDataFuntion()
  {
  }
  public virtual void SetDefaultWasDataSuccessFunction()
  {
  }

  /// <summary>
  /// This hook runs after the success event, and only on success; subclasses use it to notify
  /// RadioStation or MafiaAnswer.
  /// </summary>
  public virtual void PostSuccess()
  {
  }

  /// <summary>
  /// Removal is reserved rather than done at once. Subclasses call this at the end of Recv, after
  /// every handler has run.
  /// </summary>
  public void EraseMe()
  {
    Singleton<WASClient>.Instance.ReserveRemove(this);
  }
    
  // protected
  protected void InitReqDataUserInfo(REQ_Base reqData)
  {
    // API_ID is copied from reqData.api_id, so callers must set api_id first, as each subclass
    // Init here does. The method then stamps the local account index and calls UpdateTS.
    API_ID = reqData.api_id;
    reqData.account_idx = Singleton<LocalUserData>.Instance.account_idx;
    reqData.UpdateTS();
  }

  // Virtual Function
  public virtual void Init()
  {
    // The default is 3. An override that neither calls base.Init nor sets _retryCount leaves it at
    // 0, and then DecreaseRetryCount returns false on its first call.
    _retryCount = 3;
  }
  public virtual void Send(bool loadingIndicator = true)
	{
    // The flag is saved so that Recv hides only an indicator this call showed.
    useLoadingIndicator = loadingIndicator;
    if(useLoadingIndicator)
    	Singleton<CEO>.Instance.ShowLoadingIndicator(true);

    // WASClient handles the transport. requestData must already be filled, which each subclass's
    // Send does before calling this.
    Singleton<WASClient>.Instance.SendPacket(this);
  }
  public virtual void Recv()
	{
    if(useLoadingIndicator)
    	Singleton<CEO>.Instance.ShowLoadingIndicator(false);

    // An event with a return value gives only the last attached handler's result when several are
    // attached. The base setter attaches the WASFunctions reader.
    WasDataResult result = resReadWasDataFn(this);
    if (result.isSuccess == true)
    {
      _CallFnWasSuccess();
    }
    else
    {
      _CallFnWasError(result.wasError);
    }
  }

  /// <summary>
  /// The reader and field name are handed to the custom handler if one is attached; otherwise the
  /// shared Success result is returned.
  /// </summary>
  public WasDataResult ProcessWasCustomData(JsonReader _reader, string _str)
  {
    if (resReadWasCustomDataFn != null)
    {
      return resReadWasCustomDataFn(_reader, _str);
    }

    return WasDataResult.Success;
  }

  // 재시도가 남았는지
  public bool DecreaseRetryCount()
  {
    // The count is decremented before the comparison: from 3, successive calls return true, true,
    // false as the count goes 2, 1, 0.
    if (0 < --_retryCount)
      return true;
    return false;
  }

 // private: //------------
  private void _CallFnWasSuccess()
  {
    // Success event handlers run before PostSuccess, so any notification a subclass sends in
    // PostSuccess comes after the caller's callbacks.
    if (resWasDataSuccessFn != null)
    {
      resWasDataSuccessFn(this);
    }

    PostSuccess();
  }
  private void _CallFnWasError(WASObject_Error error)
  {
    // The log and the handler run only when an error handler is attached; with none, the error
    // goes nowhere.
    if (resWasDataErrorFn != null)
    {
      Debug.Log(string.Format("WAS Error! : type:{0}", error.type));
      resWasDataErrorFn(error);
    }
  }
}


/* Protocol 구현 */
public class WAS_GET_SERVER_INFO : WASPacketBase
{
  /// <summary>
  /// This field initializer runs before the base constructor, so reqData already exists when the
  /// base calls Init.
  /// </summary>
  public REQ_GET_SERVER_INFO      reqData = new REQ_GET_SERVER_INFO();

  public WAS_GET_SERVER_INFO ()
  {
  }
  
  /// <summary>
  /// The api id is set before InitReqDataUserInfo copies it into API_ID. This Init sets no retry
  /// count.
  /// </summary>
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.GET_SERVER_INFO;
    InitReqDataUserInfo (reqData);
  }
  
  public override void Send (bool loadingIndicator = true)
  {
    // The typed request is copied into the base field that WASClient sends.
    requestData = reqData;
    base.Send (loadingIndicator);
  }
  
  public override void Recv ()
  {
    // The base handlers run first; only then does EraseMe reserve removal of this finished packet.
    base.Recv ();
    EraseMe ();
  }
}

public class WAS_GET_XIGNCODE_SEED : WASPacketBase
{
  public REQ_GET_XIGNCODE_SEED      reqData = new REQ_GET_XIGNCODE_SEED();

  public WAS_GET_XIGNCODE_SEED ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.GET_XIGNCODE_SEED;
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

public class WAS_GET_CURRENT_DATETIME : WASPacketBase
{
  public REQ_GET_CURRENT_DATETIME reqData = new REQ_GET_CURRENT_DATETIME();

  public WAS_GET_CURRENT_DATETIME ()
  {
  }

  public override void Init ()
  {
    // The retry count is set directly instead of calling base.Init; the value, 3, is the same.
    _retryCount = 3;
    reqData.api_id = WASPacket.WASAPI.GET_CURRENT_DATETIME;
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

public class WAS_GET_ERRNO : WASPacketBase
{
  public REQ_GET_ERRNO reqData = new REQ_GET_ERRNO();

  public WAS_GET_ERRNO ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.GET_ERRNO;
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

public class WAS_SEND_RTT : WASPacketBase
{
  public REQ_SEND_RTT reqData = new REQ_SEND_RTT();

  public WAS_SEND_RTT ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.SEND_RTT;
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

public class WAS_SEND_PING : WASPacketBase
{
  public REQ_SEND_PING reqData = new REQ_SEND_PING();

  public WAS_SEND_PING ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.SEND_PING;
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

public class WAS_USE_COUPON : WASPacketBase
{
  public REQ_USE_COUPON reqData = new REQ_USE_COUPON();

  public WAS_USE_COUPON ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.USE_COUPON;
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
/// There is no reqData, Init or Send override: the base Init sets the retry count, and requestData
/// stays null unless a caller assigns it.
/// </summary>
public class WAS_CREATE_ACCOUNT_BASE : WASPacketBase
{
  public WAS_CREATE_ACCOUNT_BASE ()
  {
  }
  
  public override void Recv ()
  {
    base.Recv ();
  	EraseMe();
  }
  
  public override void PostSuccess()
  {  	
    // Nickname creation is logged only after a successful reply, as the two create-account packets
    // below also do.
    MafiaAnswer.LogCreateNickName();
  }
}

public class WAS_CREATE_ACCOUNT_AUTO : WASPacketBase
{
  public REQ_CREATE_ACCOUNT_AUTO reqData = new REQ_CREATE_ACCOUNT_AUTO();

  public WAS_CREATE_ACCOUNT_AUTO ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.CREATE_ACCOUNT_AUTO;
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
  
  public override void PostSuccess()
  {  	
    MafiaAnswer.LogCreateNickName();
  }
}

public class WAS_CREATE_ACCOUNT : WASPacketBase
{
  public REQ_CREATE_ACCOUNT reqData = new REQ_CREATE_ACCOUNT();

  public WAS_CREATE_ACCOUNT ()
  {
  }

  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.CREATE_ACCOUNT;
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
  
  public override void PostSuccess()
  {  	
    MafiaAnswer.LogCreateNickName();
  }
}

public class WAS_CHANGE_USER_NICKNAME : WASPacketBase
{
  public REQ_CHANGE_USER_NICKNAME reqData = new REQ_CHANGE_USER_NICKNAME();

  public WAS_CHANGE_USER_NICKNAME ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.CHANGE_USER_NICKNAME;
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
  /// This empty override adds nothing, so success ends with the success event alone.
  /// </summary>
  public override void PostSuccess()
  {    
  }
}

public class WAS_LOGIN : WASPacketBase
{
  public REQ_LOGIN reqData = new REQ_LOGIN();

  public WAS_LOGIN ()
  {
  }

  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.LOGIN;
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
    EraseMe();
  }

  /// <summary>
  /// This is called from the base constructor, so the handler is attached before any reply is read.
  /// </summary>
  public override void SetDefaultReadWasCustomDataFuntion ()
  {
    resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
    {
      // Only the platform_type_list field is handled: its JSON array is mapped to
      // WAS_PLATFORM_TYPE[] and stored on LocalUserData. Any other field name is ignored and still
      // returns Success.
      if (_str == "platform_type_list")
      {
        WAS_PLATFORM_TYPE[] values = JsonMapper.ToObject<WAS_PLATFORM_TYPE[]> (_reader);
        Singleton<LocalUserData>.Instance.interlockPlatform = values;
      }

      return WasDataResult.Success;
    };
  }

  public override void PostSuccess ()
  {
    base .PostSuccess ();
  }
}

public class WAS_FORCE_LOGIN : WASPacketBase
{
  /// <summary>
  /// A bare REQ_Base is sent, so the request carries only the common fields that
  /// InitReqDataUserInfo fills.
  /// </summary>
  public REQ_Base reqData = new REQ_Base();

  public WAS_FORCE_LOGIN ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.FORCE_LOGIN;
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

public class WAS_LOGOUT : WASPacketBase
{
  public REQ_LOGOUT reqData = new REQ_LOGOUT();

  public WAS_LOGOUT ()
  {
  }
  
  public override void Init ()
  {
    reqData.api_id = WASPacket.WASAPI.LOGOUT;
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

public class WAS_START_TUTORIAL : WASPacketBase
{
  public REQ_START_TUTORIAL reqData = new REQ_START_TUTORIAL();

  public WAS_START_TUTORIAL ()
  {
  }
  
  public override void Init ()
  {
    _retryCount = 3;
    reqData.api_id = WASPacket.WASAPI.START_TUTORIAL;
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

public class WAS_END_TUTORIAL : WASPacketBase
{
  public REQ_END_TUTORIAL     reqData = new REQ_END_TUTORIAL();

  public WAS_END_TUTORIAL ()
  {
  }

  public override void Init ()
  {
    _retryCount = 3;
    reqData.api_id = WASPacket.WASAPI.END_TUTORIAL;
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

public class WAS_GET_TABLE_BATTLE_MATCH_SERVER_INFO : WASPacketBase
{
  public REQ_GET_TABLE_BATTLE_MATCH_SERVER_INFO reqData = new REQ_GET_TABLE_BATTLE_MATCH_SERVER_INFO();

  public WAS_GET_TABLE_BATTLE_MATCH_SERVER_INFO()
  {
  }

  public override void Init()
  {
    _retryCount = 3;
    reqData.api_id = WASPacket.WASAPI.GET_TABLE_BATTLE_MATCH_SERVER_INFO;
    InitReqDataUserInfo(reqData);
  }

  public override void Send(bool loadingIndicator=true)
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

public class WAS_CHANGE_PUSH_ALARM : WASPacketBase
{
  public REQ_CHANGE_PUSH_ALARM reqData = new REQ_CHANGE_PUSH_ALARM();

  public WAS_CHANGE_PUSH_ALARM ()
  {
  }

  public override void Init ()
  {
    _retryCount = 3;
    reqData.api_id = WASPacket.WASAPI.CHANGE_PUSH_ALARM;
    InitReqDataUserInfo (reqData);
  }

  public override void Send (bool loadingIndicator=true)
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

public class WAS_GET_TUTORIAL_BATTLE_MATCH_SERVER_INFO : WASPacketBase
{
  public REQ_GET_TUTORIAL_BATTLE_MATCH_SERVER_INFO reqData = new REQ_GET_TUTORIAL_BATTLE_MATCH_SERVER_INFO();

  public WAS_GET_TUTORIAL_BATTLE_MATCH_SERVER_INFO()
  {
  }

  public override void Init()
  {
    _retryCount = 3;
    reqData.api_id = WASPacket.WASAPI.GET_TUTORIAL_BATTLE_MATCH_SERVER_INFO;
    // This id is read in Init, which runs during construction, so the value sent is the tutorial
    // playing when the packet was created, not when Send is called.
    reqData.tutorial_master_id = (UInt32)Singleton<TutorialManager>.Instance.PlayingTutorialID;
    InitReqDataUserInfo(reqData);
  }

  public override void Send (bool loadingIndicator=true)
  {
    requestData = reqData;
    base.Send (loadingIndicator);
  }

  public override void Recv()
  {
    base.Recv();
    EraseMe();
  }
}

public class WAS_GET_TUTORIAL_BATTLE_PVP_BOX : WASPacketBase
{
  public REQ_GET_TUTORIAL_BATTLE_PVP_BOX reqData = new REQ_GET_TUTORIAL_BATTLE_PVP_BOX();

  public WAS_GET_TUTORIAL_BATTLE_PVP_BOX()
  {
  }

  public override void Init()
  {
    _retryCount = 3;
    reqData.api_id = WASPacket.WASAPI.GET_TUTORIAL_BATTLE_PVP_BOX;
    InitReqDataUserInfo(reqData);
  }

  public override void Send(bool loadingIndicator=true)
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
