/*
 * Defines five match-server call IDs, 4001 to 4005, and a sender that encodes each call into a
 * message for one or several hosts. Every send method writes the call ID first and then its
 * arguments in a fixed order, which the receiving side must read back in the same order and types.
 * Each call has two overloads. One takes a single host and wraps it in a one-element array; the
 * other takes a list of hosts. Both build the message the same way and end in RmiSend.
 */
using Nettention.Proud;

namespace CL2MM
{
	public class Common
	{
		/// <summary>
		/// IDs are consecutive from 4001. A receiver dispatches on these numeric values, so both
		/// ends must agree on each one.
		/// </summary>
		public const Nettention.Proud.RmiID EnterMatchServer = (RmiID)4001;
		public const Nettention.Proud.RmiID MatchRequest = (RmiID)4002;
		public const Nettention.Proud.RmiID CancelMatchRequest = (RmiID)4003;
		public const Nettention.Proud.RmiID FriendlMatchRequest = (RmiID)4004;
		public const Nettention.Proud.RmiID FriendMatchOk = (RmiID)4005;
		/// <summary>
		/// The IDs above, which GetRmiIDList returns.
		/// </summary>
		public static Nettention.Proud.RmiID[] RmiIDList = new Nettention.Proud.RmiID[]{
			EnterMatchServer,
			MatchRequest,
			CancelMatchRequest,
			FriendlMatchRequest,
			FriendMatchOk,
		};
	}
	/// <summary>
	/// Each send method returns RmiSend's result unchanged and keeps no state between calls beyond
	/// what the base class holds.
	/// </summary>
	public class Proxy : RmiProxy
	{
		public const string RmiName_EnterMatchServer = "";
		public const string RmiName_MatchRequest = "";
		public const string RmiName_CancelMatchRequest = "";
		public const string RmiName_FriendlMatchRequest = "";
		public const string RmiName_FriendMatchOk = "";
		public const string RmiName_First = "";
		/// <summary>
		/// Writes the ulong user_id, then fame and winning_streak as ints, in that order.
		/// </summary>
		public bool EnterMatchServer(HostID remote, RmiContext rmiContext, ulong user_id, int fame, int winning_streak)
		{
			Nettention.Proud.Message message = new Nettention.Proud.Message();
			// The packet mode is read from the core on every send, so a change to the core's
			// setting applies to the next message built.
			message.SimplePacketMode = this.core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.EnterMatchServer;
			// The ID goes first because a receiving stub reads it before any argument to choose a
			// handler.
			message.Write(rmiID);
			Nettention.Proud.Marshaler.Write(message, user_id);
			Nettention.Proud.Marshaler.Write(message, fame);
			Nettention.Proud.Marshaler.Write(message, winning_streak);
			// The single-host overload wraps the target in a one-element array, so both overloads
			// send through the same RmiSend call.
			HostID[] remotes = new HostID[]
			{
				remote
			};
			return base.RmiSend(remotes, rmiContext, message, "", Common.EnterMatchServer);
		}
		/// <summary>
		/// The multi-host overload builds one message and passes the whole array to RmiSend.
		/// </summary>
		public bool EnterMatchServer(HostID[] remotes, RmiContext rmiContext, ulong user_id, int fame, int winning_streak)
		{
			Nettention.Proud.Message message = new Nettention.Proud.Message();
			message.SimplePacketMode = this.core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.EnterMatchServer;
			message.Write(rmiID);
			Nettention.Proud.Marshaler.Write(message, user_id);
			Nettention.Proud.Marshaler.Write(message, fame);
			Nettention.Proud.Marshaler.Write(message, winning_streak);
			return base.RmiSend(remotes, rmiContext, message, "", Common.EnterMatchServer);
		}
		/// <summary>
		/// Arguments in order: user_id, fame, type, lv. Swapping fame, type or lv would still
		/// decode on the other side, but into the wrong fields, because all three are ints.
		/// </summary>
		public bool MatchRequest(HostID remote, RmiContext rmiContext, ulong user_id, int fame, int type, int lv)
		{
			Nettention.Proud.Message message = new Nettention.Proud.Message();
			message.SimplePacketMode = this.core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.MatchRequest;
			message.Write(rmiID);
			Nettention.Proud.Marshaler.Write(message, user_id);
			Nettention.Proud.Marshaler.Write(message, fame);
			Nettention.Proud.Marshaler.Write(message, type);
			Nettention.Proud.Marshaler.Write(message, lv);
			HostID[] remotes = new HostID[]
			{
				remote
			};
			return base.RmiSend(remotes, rmiContext, message, "", Common.MatchRequest);
		}
		public bool MatchRequest(HostID[] remotes, RmiContext rmiContext, ulong user_id, int fame, int type, int lv)
		{
			Nettention.Proud.Message message = new Nettention.Proud.Message();
			message.SimplePacketMode = this.core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.MatchRequest;
			message.Write(rmiID);
			Nettention.Proud.Marshaler.Write(message, user_id);
			Nettention.Proud.Marshaler.Write(message, fame);
			Nettention.Proud.Marshaler.Write(message, type);
			Nettention.Proud.Marshaler.Write(message, lv);
			return base.RmiSend(remotes, rmiContext, message, "", Common.MatchRequest);
		}
		/// <summary>
		/// Carries only the user ID after the call ID.
		/// </summary>
		public bool CancelMatchRequest(HostID remote, RmiContext rmiContext, ulong user_id)
		{
			Nettention.Proud.Message message = new Nettention.Proud.Message();
			message.SimplePacketMode = this.core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.CancelMatchRequest;
			message.Write(rmiID);
			Nettention.Proud.Marshaler.Write(message, user_id);
			HostID[] remotes = new HostID[]
			{
				remote
			};
			return base.RmiSend(remotes, rmiContext, message, "", Common.CancelMatchRequest);
		}
		public bool CancelMatchRequest(HostID[] remotes, RmiContext rmiContext, ulong user_id)
		{
			Nettention.Proud.Message message = new Nettention.Proud.Message();
			message.SimplePacketMode = this.core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.CancelMatchRequest;
			message.Write(rmiID);
			Nettention.Proud.Marshaler.Write(message, user_id);
			return base.RmiSend(remotes, rmiContext, message, "", Common.CancelMatchRequest);
		}
		/// <summary>
		/// match_idx comes before user_id here, unlike the other calls, where user_id is first.
		/// FriendMatchOk uses the same four-field layout, so both can be decoded the same way.
		/// </summary>
		public bool FriendlMatchRequest(HostID remote, RmiContext rmiContext, ulong match_idx, ulong user_id, int fame, int type)
		{
			Nettention.Proud.Message message = new Nettention.Proud.Message();
			message.SimplePacketMode = this.core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.FriendlMatchRequest;
			message.Write(rmiID);
			Nettention.Proud.Marshaler.Write(message, match_idx);
			Nettention.Proud.Marshaler.Write(message, user_id);
			Nettention.Proud.Marshaler.Write(message, fame);
			Nettention.Proud.Marshaler.Write(message, type);
			HostID[] remotes = new HostID[]
			{
				remote
			};
			return base.RmiSend(remotes, rmiContext, message, "", Common.FriendlMatchRequest);
		}
		public bool FriendlMatchRequest(HostID[] remotes, RmiContext rmiContext, ulong match_idx, ulong user_id, int fame, int type)
		{
			Nettention.Proud.Message message = new Nettention.Proud.Message();
			message.SimplePacketMode = this.core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.FriendlMatchRequest;
			message.Write(rmiID);
			Nettention.Proud.Marshaler.Write(message, match_idx);
			Nettention.Proud.Marshaler.Write(message, user_id);
			Nettention.Proud.Marshaler.Write(message, fame);
			Nettention.Proud.Marshaler.Write(message, type);
			return base.RmiSend(remotes, rmiContext, message, "", Common.FriendlMatchRequest);
		}
		/// <summary>
		/// Same fields and order as FriendlMatchRequest; only the call ID differs.
		/// </summary>
		public bool FriendMatchOk(HostID remote, RmiContext rmiContext, ulong match_idx, ulong user_id, int fame, int type)
		{
			Nettention.Proud.Message message = new Nettention.Proud.Message();
			message.SimplePacketMode = this.core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.FriendMatchOk;
			message.Write(rmiID);
			Nettention.Proud.Marshaler.Write(message, match_idx);
			Nettention.Proud.Marshaler.Write(message, user_id);
			Nettention.Proud.Marshaler.Write(message, fame);
			Nettention.Proud.Marshaler.Write(message, type);
			HostID[] remotes = new HostID[]
			{
				remote
			};
			return base.RmiSend(remotes, rmiContext, message, "", Common.FriendMatchOk);
		}
		public bool FriendMatchOk(HostID[] remotes, RmiContext rmiContext, ulong match_idx, ulong user_id, int fame, int type)
		{
			Nettention.Proud.Message message = new Nettention.Proud.Message();
			message.SimplePacketMode = this.core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.FriendMatchOk;
			message.Write(rmiID);
			Nettention.Proud.Marshaler.Write(message, match_idx);
			Nettention.Proud.Marshaler.Write(message, user_id);
			Nettention.Proud.Marshaler.Write(message, fame);
			Nettention.Proud.Marshaler.Write(message, type);
			return base.RmiSend(remotes, rmiContext, message, "", Common.FriendMatchOk);
		}
		/// <summary>
		/// Gives the base class the same five IDs that Common declares.
		/// </summary>
		public override Nettention.Proud.RmiID[] GetRmiIDList()
		{
			return Common.RmiIDList;
		}
	}
}
