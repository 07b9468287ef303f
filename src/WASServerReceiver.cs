/*
 * Static hooks for server replies: each method calls its matching delegate when one is assigned
 * and does nothing otherwise. Handlers are set through the public static fields, and no arguments
 * are passed when they are called.
 */
using MAFIA;

#region Server -> Client Receiver
public class WASServerReceiver
{
    public static RcvWASMatchReplyDelegate RcvWASMatchReply;
    public static RcvWASGetUserInfoDelegate RcvWASGetUserInfoDelegate;
    public static RcvWASGetAIBotInfoDelegate RcvWASGetAIBotInfo;

    #region wa_server_services

    public static void WASMatchReply()
    {
        if (RcvWASMatchReply != null)
            RcvWASMatchReply();
    }

    public static void WASGetUserInfo()
    {
        if (RcvWASGetUserInfoDelegate != null)
            RcvWASGetUserInfoDelegate();
    }

    public static void WASGetAIBotInfo()
    {
        if (RcvWASGetAIBotInfo != null)
            RcvWASGetAIBotInfo();
    }

    #endregion wa_server_services

}
#endregion
