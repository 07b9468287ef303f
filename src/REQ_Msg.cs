/*
 * Request payload classes for the WASPacket API. REQ_Base holds the fields every request shares:
 * an API id, an account index and a timestamp. Each subclass adds the fields of one call. Several
 * classes, such as REQ_GET_SERVER_INFO or REQ_LOGOUT, add nothing, so only their type and api_id
 * tell them apart. REQ_CREATE_ACCOUNT_BASE gathers the account-creation fields for
 * REQ_CREATE_ACCOUNT_AUTO and REQ_CREATE_ACCOUNT to share, and the latter adds a nickname.
 */
using UnityEngine;
using System;

public class REQ_Base 
{
    public REQ_Base() { }

    public WASPacket.WASAPI api_id { get; set; }

    public ulong account_idx { get; set; }

    /// <summary>
    /// No constructor sets ts, so it stays 0 until UpdateTS is called.
    /// </summary>
    public int ts { get; set; }
    public void UpdateTS() 
    {
        // ts only holds values within int range, so the timestamp is narrowed with an explicit
        // cast.
        ts = (int)Util.GetTimeStamp();
    }
}

public class REQ_GET_SERVER_INFO : REQ_Base
{
    public REQ_GET_SERVER_INFO() { }
}

public class REQ_GET_XIGNCODE_SEED : REQ_Base
{
    public REQ_GET_XIGNCODE_SEED() { }
}

public class REQ_GET_CURRENT_DATETIME : REQ_Base
{
    public REQ_GET_CURRENT_DATETIME() { }
}

public class REQ_GET_ERRNO : REQ_Base
{
    public REQ_GET_ERRNO() { }
}

public class REQ_SEND_RTT : REQ_Base
{
    public REQ_SEND_RTT() { }

    public uint rtt { get; set; }
    public uint network_type { get; set; }
}

/// <summary>
/// REQ_SEND_PING repeats REQ_SEND_RTT's rtt and network_type and adds ping, but it does not derive
/// from REQ_SEND_RTT, so a change to one class is not carried over to the other.
/// </summary>
public class REQ_SEND_PING : REQ_Base
{
    public REQ_SEND_PING() { }

    public uint rtt { get; set; }
    public uint ping { get; set; }
    public uint network_type { get; set; }
}


public class REQ_USE_COUPON : REQ_Base 
{
    public REQ_USE_COUPON() { }

    public string coupon { get; set; }
}

public class REQ_CREATE_ACCOUNT_BASE : REQ_Base 
{
    public REQ_CREATE_ACCOUNT_BASE() { }

    public uint platform_type { get; set; }
    public string platform_id { get; set; }
    public uint sms_alarm { get; set; }
    public uint push_alarm { get; set; }
    
    public uint push_token_os { get; set; }
    public string push_token { get; set; }

    public uint current_market { get; set; }

    public string phone_data { get; set; }
    public string country { get; set; }
    public string language { get; set; }

    public string timezone_id { get; set; }
    public string timezone_offset { get; set; }

    public string adid { get; set; }
}

/// <summary>
/// Adds no fields, so it differs from REQ_CREATE_ACCOUNT only in lacking user_nickname.
/// </summary>
public class REQ_CREATE_ACCOUNT_AUTO : REQ_CREATE_ACCOUNT_BASE { public REQ_CREATE_ACCOUNT_AUTO() : base() { } }
public class REQ_CREATE_ACCOUNT : REQ_CREATE_ACCOUNT_BASE
{
    public REQ_CREATE_ACCOUNT() { }

    public string user_nickname { get; set; }
}

public class REQ_CHANGE_USER_NICKNAME : REQ_Base
{
    public REQ_CHANGE_USER_NICKNAME() { }

    public string user_nickname { get; set; }
}



/// <summary>
/// Repeats many REQ_CREATE_ACCOUNT_BASE fields but derives only from REQ_Base, so the two sets of
/// fields are kept separately.
/// </summary>
public class REQ_LOGIN : REQ_Base
{
    public REQ_LOGIN() { }

    public uint platform_type { get; set; }
    public string platform_id { get; set; }

    public uint push_token_os { get; set; }
    public string push_token { get; set; }

    public uint current_market { get; set; }

    public string phone_data { get; set; }

    public string xigncode_cookie { get; set; }

    // AOS - GPGS
    public string auth_code { get; set; } // 구글 AccessToken
    // iOS - GC
    public string ios_auth1 { get; set; } // publicKey
    public string ios_auth2 { get; set; } // signature
    public string ios_auth3 { get; set; } // salt
    public string ios_auth4 { get; set; } // playerID
    public string ios_auth5 { get; set; } // timeStamp

    public string language { get; set; }

    public string timezone_id { get; set; }
    public string timezone_offset { get; set; }

    public string adid { get; set; }
}

public class REQ_LOGOUT : REQ_Base 
{
    public REQ_LOGOUT() { }
}

public class REQ_START_TUTORIAL : REQ_Base 
{
    public REQ_START_TUTORIAL() { }

    public int tutorial_master_id { get; set; }
}
