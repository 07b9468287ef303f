/*
 * Packs server-to-client remote calls into Nettention.Proud messages and sends them through the
 * inherited RmiSend to one host or to many. Each call takes the same path: a new Message takes its
 * simple-packet setting from the shared core, the call's RmiID from Common is written first, then
 * the arguments in parameter order, and RmiSend receives that same RmiID as its last argument.
 * Every call has two overloads. One takes a single HostID and wraps it in a one-element array, and
 * the other takes an array, so both reach RmiSend the same way. The proxy keeps no state of its
 * own. Each method reads the inherited core, so that must be set before any call.
 */
using Nettention.Proud;
using System.Collections.Generic;
using MafiaPacket;

namespace S2C
{
	/// <summary>
	/// A sender-side proxy for the S2C calls. The receiver has to read each call's fields in
	/// exactly the order and types written here, so reordering, retyping or adding a
	/// Marshaler.Write in one method changes that call's wire layout. Both overloads must then be
	/// changed together to keep their layouts equal.
	/// </summary>
	public class Proxy : RmiProxy
	{
		/// <summary>
		/// One name constant for each remote call, plus RmiName_First. The send methods below pass
		/// string.Empty as the name argument to RmiSend instead of reading these constants.
		/// </summary>
		public const string RmiName_S2CReEnterCh = "";
		public const string RmiName_S2CBroadCast_Msg = "";
		public const string RmiName_S2CWhisper_Msg = "";
		public const string RmiName_S2CReMakeGuild = "";
		public const string RmiName_S2CReEnterGuild_Channel = "";
		public const string RmiName_S2CUpdate_GuildInfo = "";
		public const string RmiName_S2CReOut_of_Guild_Channel = "";
		public const string RmiName_S2CReOut_of_Guild_ChannelForGuildMember = "";
		public const string RmiName_S2CWasUpdateDone = "";
		public const string RmiName_S2CSuccInsertFriendMatch = "";
		public const string RmiName_S2CSuccDeleteFriendMatch = "";
		public const string RmiName_S2CKickUser = "";
		public const string RmiName_S2CLogout = "";
		public const string RmiName_S2CReFail = "";
		public const string RmiName_S2CDonatedWASUpdateDone = "";
		public const string RmiName_S2C_Update_GuildUserIDxInfo = "";
		public const string RmiName_S2CRequest_FriendlyBattle = "";
		public const string RmiName_S2CResponse_FriendlyBattle = "";
		public const string RmiName_S2CCancel_FriendlyBattle = "";
		public const string RmiName_S2CSystemMsg = "";
		public const string RmiName_First = "";
		
		/// <summary>
		/// The constructor does nothing. Everything the send methods use, including core and
		/// RmiSend, comes from RmiProxy.
		/// </summary>
		public Proxy()
		{
		}
		
		/// <summary>
		/// Sends a channel re-entry result to one host. For example, with user_id 42 and ch 3 the
		/// message holds the S2CReEnterCh RmiID, then 42 as a ulong, then 3 as an int, in that
		/// order.
		/// </summary>
		public bool S2CReEnterCh(HostID remote, RmiContext rmiContext , ulong user_id,int ch)
		{
			Message msg = new Message();
			// The mode is read from core for each message, so a message follows core's current
			// setting and never a cached one.
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CReEnterCh;
			// The RmiID goes first so the receiver can pick the handler before it reads any
			// argument.
			msg.Write(rmiID);
			// From here on, the write order is the wire layout of this call: user_id first, then
			// ch.
			Marshaler.Write(msg,user_id);
			Marshaler.Write(msg,ch);
			// The single target is wrapped in a one-element array so this overload can share the
			// array-based RmiSend with the multi-host overload.
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			// The bool returned is whatever RmiSend reports. This method adds no check of its own
			// and does not retry.
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CReEnterCh);
		}
		
		/// <summary>
		/// The multi-host overload sends the same layout as the single-host one. The remotes array
		/// goes to RmiSend unchanged, so every host in it receives one identical message.
		/// </summary>
		public bool S2CReEnterCh(HostID[] remotes, RmiContext rmiContext , ulong user_id,int ch)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CReEnterCh;
			msg.Write(rmiID);
			Marshaler.Write(msg,user_id);
			Marshaler.Write(msg,ch);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CReEnterCh);
		}
		
		/// <summary>
		/// The local Message is named __msg because the parameter msg is the chat text. The layout
		/// is user_id, user_Name, ch, then the text.
		/// </summary>
		public bool S2CBroadCast_Msg(HostID remote, RmiContext rmiContext , ulong user_id,string user_Name,int ch,string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CBroadCast_Msg;
			__msg.Write(rmiID);
			Marshaler.Write(__msg,user_id);
			Marshaler.Write(__msg,user_Name);
			Marshaler.Write(__msg,ch);
			// Here msg is the string parameter being marshaled, not the Message under
			// construction.
			Marshaler.Write(__msg,msg);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, __msg, string.Empty, Common.S2CBroadCast_Msg);
		}
		
		/// <summary>
		/// Array form of the broadcast. Its field order matches the single-host form, so either can
		/// be read by the same receiver code.
		/// </summary>
		public bool S2CBroadCast_Msg(HostID[] remotes, RmiContext rmiContext , ulong user_id,string user_Name,int ch,string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CBroadCast_Msg;
			__msg.Write(rmiID);
			Marshaler.Write(__msg,user_id);
			Marshaler.Write(__msg,user_Name);
			Marshaler.Write(__msg,ch);
			Marshaler.Write(__msg,msg);
			return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.S2CBroadCast_Msg);
		}
		
		/// <summary>
		/// The whisper carries two ulong user ids: the sender's, next to user_Name, and to_user_id,
		/// before the text. Swapping those two writes would not change the byte layout but would
		/// swap their meanings at the receiver.
		/// </summary>
		public bool S2CWhisper_Msg(HostID remote, RmiContext rmiContext , ulong user_id,string user_Name,ulong to_user_id,string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CWhisper_Msg;
			__msg.Write(rmiID);
			Marshaler.Write(__msg,user_id);
			Marshaler.Write(__msg,user_Name);
			Marshaler.Write(__msg,to_user_id);
			Marshaler.Write(__msg,msg);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, __msg, string.Empty, Common.S2CWhisper_Msg);
		}
		
		/// <summary>
		/// Array form of the whisper, with the same four fields in the same order.
		/// </summary>
		public bool S2CWhisper_Msg(HostID[] remotes, RmiContext rmiContext , ulong user_id,string user_Name,ulong to_user_id,string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CWhisper_Msg;
			__msg.Write(rmiID);
			Marshaler.Write(__msg,user_id);
			Marshaler.Write(__msg,user_Name);
			Marshaler.Write(__msg,to_user_id);
			Marshaler.Write(__msg,msg);
			return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.S2CWhisper_Msg);
		}
		
		/// <summary>
		/// Unlike the other guild calls, this one writes ch before Guild_idx. The layout is ch,
		/// Guild_idx, user_id, then the bool bResult last.
		/// </summary>
		public bool S2CReMakeGuild(HostID remote, RmiContext rmiContext , int ch,ulong Guild_idx,ulong user_id,bool bResult)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CReMakeGuild;
			msg.Write(rmiID);
			Marshaler.Write(msg,ch);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,user_id);
			Marshaler.Write(msg,bResult);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CReMakeGuild);
		}
		
		/// <summary>
		/// Multi-host form, with the same ch, Guild_idx, user_id, bResult order.
		/// </summary>
		public bool S2CReMakeGuild(HostID[] remotes, RmiContext rmiContext , int ch,ulong Guild_idx,ulong user_id,bool bResult)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CReMakeGuild;
			msg.Write(rmiID);
			Marshaler.Write(msg,ch);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,user_id);
			Marshaler.Write(msg,bResult);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CReMakeGuild);
		}
		
		/// <summary>
		/// Layout is user_id, then Guild_idx, then Guild_name. User id first here is the reverse of
		/// the guild-leave calls below.
		/// </summary>
		public bool S2CReEnterGuild_Channel(HostID remote, RmiContext rmiContext , ulong user_id,ulong Guild_idx,string Guild_name)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CReEnterGuild_Channel;
			msg.Write(rmiID);
			Marshaler.Write(msg,user_id);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,Guild_name);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CReEnterGuild_Channel);
		}
		
		/// <summary>
		/// Array form, with the same three fields.
		/// </summary>
		public bool S2CReEnterGuild_Channel(HostID[] remotes, RmiContext rmiContext , ulong user_id,ulong Guild_idx,string Guild_name)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CReEnterGuild_Channel;
			msg.Write(rmiID);
			Marshaler.Write(msg,user_id);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,Guild_name);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CReEnterGuild_Channel);
		}
		
		/// <summary>
		/// This call carries only Guild_idx. The message is just the RmiID followed by one ulong.
		/// </summary>
		public bool S2CUpdate_GuildInfo(HostID remote, RmiContext rmiContext , ulong Guild_idx)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CUpdate_GuildInfo;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CUpdate_GuildInfo);
		}
		
		/// <summary>
		/// Multi-host form, with the single Guild_idx field.
		/// </summary>
		public bool S2CUpdate_GuildInfo(HostID[] remotes, RmiContext rmiContext , ulong Guild_idx)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CUpdate_GuildInfo;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CUpdate_GuildInfo);
		}
		
		/// <summary>
		/// Layout is Guild_idx, user_id, user_name. It is identical to
		/// S2CReOut_of_Guild_ChannelForGuildMember, so a receiver can tell the two apart only by
		/// the RmiID written first.
		/// </summary>
		public bool S2CReOut_of_Guild_Channel(HostID remote, RmiContext rmiContext , ulong Guild_idx,ulong user_id,string user_name)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CReOut_of_Guild_Channel;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,user_id);
			Marshaler.Write(msg,user_name);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CReOut_of_Guild_Channel);
		}
		
		/// <summary>
		/// Array form, with Guild_idx, user_id, user_name.
		/// </summary>
		public bool S2CReOut_of_Guild_Channel(HostID[] remotes, RmiContext rmiContext , ulong Guild_idx,ulong user_id,string user_name)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CReOut_of_Guild_Channel;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,user_id);
			Marshaler.Write(msg,user_name);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CReOut_of_Guild_Channel);
		}
		
		/// <summary>
		/// Same three fields and order as the previous call. Only
		/// Common.S2CReOut_of_Guild_ChannelForGuildMember sets it apart, both in the message and in
		/// the ID passed to RmiSend.
		/// </summary>
		public bool S2CReOut_of_Guild_ChannelForGuildMember(HostID remote, RmiContext rmiContext , ulong Guild_idx,ulong user_id,string user_name)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CReOut_of_Guild_ChannelForGuildMember;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,user_id);
			Marshaler.Write(msg,user_name);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CReOut_of_Guild_ChannelForGuildMember);
		}
		
		/// <summary>
		/// Multi-host form of the guild-member variant.
		/// </summary>
		public bool S2CReOut_of_Guild_ChannelForGuildMember(HostID[] remotes, RmiContext rmiContext , ulong Guild_idx,ulong user_id,string user_name)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CReOut_of_Guild_ChannelForGuildMember;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,user_id);
			Marshaler.Write(msg,user_name);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CReOut_of_Guild_ChannelForGuildMember);
		}
		
		/// <summary>
		/// Two ulongs, Guild_idx then info_idx. The two are the same type, so a swap would go
		/// unnoticed on the wire.
		/// </summary>
		public bool S2CWasUpdateDone(HostID remote, RmiContext rmiContext , ulong Guild_idx,ulong info_idx)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CWasUpdateDone;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,info_idx);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CWasUpdateDone);
		}
		
		/// <summary>
		/// Array form, with Guild_idx then info_idx.
		/// </summary>
		public bool S2CWasUpdateDone(HostID[] remotes, RmiContext rmiContext , ulong Guild_idx,ulong info_idx)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CWasUpdateDone;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,info_idx);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CWasUpdateDone);
		}
		
		/// <summary>
		/// Layout is Guild_idx, sUserName, match_idx: a string between two ulongs.
		/// S2CSuccDeleteFriendMatch uses the identical layout, so the RmiID alone separates insert
		/// from delete.
		/// </summary>
		public bool S2CSuccInsertFriendMatch(HostID remote, RmiContext rmiContext , ulong Guild_idx,string sUserName,ulong match_idx)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CSuccInsertFriendMatch;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,sUserName);
			Marshaler.Write(msg,match_idx);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CSuccInsertFriendMatch);
		}
		
		/// <summary>
		/// Multi-host form of the insert notice.
		/// </summary>
		public bool S2CSuccInsertFriendMatch(HostID[] remotes, RmiContext rmiContext , ulong Guild_idx,string sUserName,ulong match_idx)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CSuccInsertFriendMatch;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,sUserName);
			Marshaler.Write(msg,match_idx);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CSuccInsertFriendMatch);
		}
		
		/// <summary>
		/// Same layout as the insert notice, with only the RmiID different.
		/// </summary>
		public bool S2CSuccDeleteFriendMatch(HostID remote, RmiContext rmiContext , ulong Guild_idx,string sUserName,ulong match_idx)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CSuccDeleteFriendMatch;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,sUserName);
			Marshaler.Write(msg,match_idx);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CSuccDeleteFriendMatch);
		}
		
		/// <summary>
		/// Array form of the delete notice.
		/// </summary>
		public bool S2CSuccDeleteFriendMatch(HostID[] remotes, RmiContext rmiContext , ulong Guild_idx,string sUserName,ulong match_idx)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CSuccDeleteFriendMatch;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,sUserName);
			Marshaler.Write(msg,match_idx);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CSuccDeleteFriendMatch);
		}
		
		/// <summary>
		/// Layout is Guild_idx then user_id. S2CLogout writes the same two ulongs in the same
		/// order, so only the RmiID distinguishes them.
		/// </summary>
		public bool S2CKickUser(HostID remote, RmiContext rmiContext , ulong Guild_idx,ulong user_id)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CKickUser;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,user_id);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CKickUser);
		}
		
		/// <summary>
		/// Multi-host form, with Guild_idx then user_id.
		/// </summary>
		public bool S2CKickUser(HostID[] remotes, RmiContext rmiContext , ulong Guild_idx,ulong user_id)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CKickUser;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,user_id);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CKickUser);
		}
		
		/// <summary>
		/// Same two-ulong layout as S2CKickUser, under its own RmiID.
		/// </summary>
		public bool S2CLogout(HostID remote, RmiContext rmiContext , ulong Guild_idx,ulong user_id)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CLogout;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,user_id);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CLogout);
		}
		
		/// <summary>
		/// Array form of the logout notice.
		/// </summary>
		public bool S2CLogout(HostID[] remotes, RmiContext rmiContext , ulong Guild_idx,ulong user_id)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CLogout;
			msg.Write(rmiID);
			Marshaler.Write(msg,Guild_idx);
			Marshaler.Write(msg,user_id);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CLogout);
		}
		
		/// <summary>
		/// A single int code follows the RmiID. Any meaning of particular code values lies with the
		/// caller and receiver, not here.
		/// </summary>
		public bool S2CReFail(HostID remote, RmiContext rmiContext , int code)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CReFail;
			msg.Write(rmiID);
			Marshaler.Write(msg,code);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CReFail);
		}
		
		/// <summary>
		/// Multi-host form, carrying the same single int.
		/// </summary>
		public bool S2CReFail(HostID[] remotes, RmiContext rmiContext , int code)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CReFail;
			msg.Write(rmiID);
			Marshaler.Write(msg,code);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CReFail);
		}
		
		/// <summary>
		/// Five fields in the order ulong info_idx, ulong receive_user_idx, int ngunMasterID, int
		/// ncount, string Send_user_name. The ints and ulongs differ in type, so changing either
		/// order shifts every later field for the receiver.
		/// </summary>
		public bool S2CDonatedWASUpdateDone(HostID remote, RmiContext rmiContext , ulong info_idx,ulong receive_user_idx,int ngunMasterID,int ncount,string Send_user_name)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CDonatedWASUpdateDone;
			msg.Write(rmiID);
			Marshaler.Write(msg,info_idx);
			Marshaler.Write(msg,receive_user_idx);
			Marshaler.Write(msg,ngunMasterID);
			Marshaler.Write(msg,ncount);
			Marshaler.Write(msg,Send_user_name);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CDonatedWASUpdateDone);
		}
		
		/// <summary>
		/// Array form, with the same five-field order.
		/// </summary>
		public bool S2CDonatedWASUpdateDone(HostID[] remotes, RmiContext rmiContext , ulong info_idx,ulong receive_user_idx,int ngunMasterID,int ncount,string Send_user_name)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CDonatedWASUpdateDone;
			msg.Write(rmiID);
			Marshaler.Write(msg,info_idx);
			Marshaler.Write(msg,receive_user_idx);
			Marshaler.Write(msg,ngunMasterID);
			Marshaler.Write(msg,ncount);
			Marshaler.Write(msg,Send_user_name);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CDonatedWASUpdateDone);
		}
		
		/// <summary>
		/// The only call here that sends a collection. The List&lt;ulong&gt; goes through
		/// MafiaMarshaler.Write instead of Marshaler.Write, so its wire form is whatever that
		/// writer defines. The receiver must read it with the matching MafiaMarshaler reader.
		/// </summary>
		public bool S2C_Update_GuildUserIDxInfo(HostID remote, RmiContext rmiContext , List<ulong> UserIDxArray)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2C_Update_GuildUserIDxInfo;
			msg.Write(rmiID);
			MafiaMarshaler.Write(msg,UserIDxArray);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2C_Update_GuildUserIDxInfo);
		}
		
		/// <summary>
		/// Multi-host form. Every host receives the same serialized list.
		/// </summary>
		public bool S2C_Update_GuildUserIDxInfo(HostID[] remotes, RmiContext rmiContext , List<ulong> UserIDxArray)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2C_Update_GuildUserIDxInfo;
			msg.Write(rmiID);
			MafiaMarshaler.Write(msg,UserIDxArray);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2C_Update_GuildUserIDxInfo);
		}
		
		/// <summary>
		/// The largest payload, with ten fields written strictly in parameter order. Its types
		/// alternate as ulong, string, int, int, ulong, int, int, ulong, string, int. Inserting a
		/// field anywhere shifts all later reads at the receiver, and a single mismatched type
		/// there would misread the rest.
		/// </summary>
		public bool S2CRequest_FriendlyBattle(HostID remote, RmiContext rmiContext , ulong from_user_id,string from_name,int from_Lv,int from_fame,ulong to_user_id,int mapid,int game_type,ulong match_idx,string from_sfamilyName,int from_nfamilyidx)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CRequest_FriendlyBattle;
			msg.Write(rmiID);
			Marshaler.Write(msg,from_user_id);
			Marshaler.Write(msg,from_name);
			Marshaler.Write(msg,from_Lv);
			Marshaler.Write(msg,from_fame);
			Marshaler.Write(msg,to_user_id);
			Marshaler.Write(msg,mapid);
			Marshaler.Write(msg,game_type);
			Marshaler.Write(msg,match_idx);
			Marshaler.Write(msg,from_sfamilyName);
			Marshaler.Write(msg,from_nfamilyidx);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CRequest_FriendlyBattle);
		}
		
		/// <summary>
		/// Array form, with the same ten-field order.
		/// </summary>
		public bool S2CRequest_FriendlyBattle(HostID[] remotes, RmiContext rmiContext , ulong from_user_id,string from_name,int from_Lv,int from_fame,ulong to_user_id,int mapid,int game_type,ulong match_idx,string from_sfamilyName,int from_nfamilyidx)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CRequest_FriendlyBattle;
			msg.Write(rmiID);
			Marshaler.Write(msg,from_user_id);
			Marshaler.Write(msg,from_name);
			Marshaler.Write(msg,from_Lv);
			Marshaler.Write(msg,from_fame);
			Marshaler.Write(msg,to_user_id);
			Marshaler.Write(msg,mapid);
			Marshaler.Write(msg,game_type);
			Marshaler.Write(msg,match_idx);
			Marshaler.Write(msg,from_sfamilyName);
			Marshaler.Write(msg,from_nfamilyidx);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CRequest_FriendlyBattle);
		}
		
		/// <summary>
		/// Layout is an int reason followed by a ulong match_idx.
		/// </summary>
		public bool S2CResponse_FriendlyBattle(HostID remote, RmiContext rmiContext , int reason,ulong match_idx)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CResponse_FriendlyBattle;
			msg.Write(rmiID);
			Marshaler.Write(msg,reason);
			Marshaler.Write(msg,match_idx);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CResponse_FriendlyBattle);
		}
		
		/// <summary>
		/// Multi-host form, with reason then match_idx.
		/// </summary>
		public bool S2CResponse_FriendlyBattle(HostID[] remotes, RmiContext rmiContext , int reason,ulong match_idx)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CResponse_FriendlyBattle;
			msg.Write(rmiID);
			Marshaler.Write(msg,reason);
			Marshaler.Write(msg,match_idx);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CResponse_FriendlyBattle);
		}
		
		/// <summary>
		/// Layout is from_user_id then to_user_id. Both are ulongs, so their order alone decides
		/// which is the sender at the receiver.
		/// </summary>
		public bool S2CCancel_FriendlyBattle(HostID remote, RmiContext rmiContext , ulong from_user_id,ulong to_user_id)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CCancel_FriendlyBattle;
			msg.Write(rmiID);
			Marshaler.Write(msg,from_user_id);
			Marshaler.Write(msg,to_user_id);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, msg, string.Empty, Common.S2CCancel_FriendlyBattle);
		}
		
		/// <summary>
		/// Array form, with from_user_id then to_user_id.
		/// </summary>
		public bool S2CCancel_FriendlyBattle(HostID[] remotes, RmiContext rmiContext , ulong from_user_id,ulong to_user_id)
		{
			Message msg = new Message();
			msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CCancel_FriendlyBattle;
			msg.Write(rmiID);
			Marshaler.Write(msg,from_user_id);
			Marshaler.Write(msg,to_user_id);
			return RmiSend(remotes, rmiContext, msg, string.Empty, Common.S2CCancel_FriendlyBattle);
		}
		
		/// <summary>
		/// Like the broadcast, the local Message is named __msg because msg is the text parameter.
		/// The layout is the int nSystemIdx, then the text.
		/// </summary>
		public bool S2CSystemMsg(HostID remote, RmiContext rmiContext , int nSystemIdx,string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CSystemMsg;
			__msg.Write(rmiID);
			Marshaler.Write(__msg,nSystemIdx);
			Marshaler.Write(__msg,msg);
			HostID[] __remote = new HostID[1];
			__remote[0] = remote;
			return RmiSend(__remote, rmiContext, __msg, string.Empty, Common.S2CSystemMsg);
		}
		
		/// <summary>
		/// Multi-host form of the system message, with nSystemIdx then the text.
		/// </summary>
		public bool S2CSystemMsg(HostID[] remotes, RmiContext rmiContext , int nSystemIdx,string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID rmiID = Common.S2CSystemMsg;
			__msg.Write(rmiID);
			Marshaler.Write(__msg,nSystemIdx);
			Marshaler.Write(__msg,msg);
			return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.S2CSystemMsg);
		}
		
		/// <summary>
		/// Reports the RmiIDs this proxy sends, taken from Common.RmiIDList, the same shared class
		/// every send method draws its RmiID from.
		/// </summary>
		public override RmiID[] GetRmiIDList()
		{
			return Common.RmiIDList;
		}
	}
}
