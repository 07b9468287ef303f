/*
 * Routes matching-server callbacks to the game. Each static handler logs its own name, then passes
 * its data to a static delegate that other code assigns, and returns that delegate's result, or
 * false when none is assigned.
 */
using MafiaDebug;

public class MatchingServerReceiver
{	//리시버
    /// <summary>
    /// These delegates start null. Until one is set, its handler only logs and returns false,
    /// except JoinServerComplete, which returns nothing.
    /// </summary>
    public static MAFIA.RcvJoinServerCompleteDelegate RcvJoinServerComplete;
    public static MAFIA.RcvAttachReplyDelegate RcvAttachReply;
    public static MAFIA.RcvMatchReplyDelegate RcvMatchReply;
    public static MAFIA.RcvMatchRegisterDelegate RcvMatchRegister;
    public static MAFIA.RcvCancelMatchReplyDelegate RcvCancelMatchReply;
    public static void JoinServerComplete()
	{
        Debug.Log("[MatchingServer]","JoinServerComplete");
        if (RcvJoinServerComplete != null) RcvJoinServerComplete();
    }
	/// <summary>
	/// No handler here uses the remote host or the RMI context; only the payload arguments are
	/// passed on.
	/// </summary>
	public static bool EnterMatchServer(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
	{//매칭서버 입장
        Debug.Log("[MatchingServer]","EnterMatchServer");
        if (RcvAttachReply != null) return RcvAttachReply();
		return false;
    }
	public static bool MatchReply(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext
		, ulong user_id, ulong vs_user_id
		, string room_id, int type
		, string server_ip, int server_port, int code, ulong sMatch_Time)
	{//매칭성공
        Debug.Log("[MatchingServer]","MatchReply");
        // Forwards all eight payload values in the order they were received.
        if (RcvMatchReply != null) return RcvMatchReply(user_id, vs_user_id, room_id, type, server_ip, server_port, code, sMatch_Time);
        return false;
    }
	public static bool MatchRequestRegister(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong sReq_Time, int average_time)
	{//매칭등록요청
        Debug.Log("[MatchingServer]","MatchRequestRegister");
        if (RcvMatchRegister != null) return RcvMatchRegister(sReq_Time, average_time);
        return false;
    }
	public static bool CancelMatchReply(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
	{//매칭취소 응답
        Debug.Log("[MatchingServer]","CancelMatchReply");
        if (RcvCancelMatchReply != null) return RcvCancelMatchReply();
        return false;
    }
}
