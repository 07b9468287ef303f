/*
 * Wraps a fixed set of six Nettention.Proud RMI messages. Common holds the message IDs. Proxy
 * turns each call into a Message and sends it with RmiSend: first the RmiID, then the arguments in
 * a fixed order. Stub reads the RmiID from each incoming message and switches on it to a private
 * handler, which reads the arguments back in the same order. The handler then calls a delegate
 * field that the application can replace. Proxy and Stub must agree on the ID values and on the
 * argument order, because nothing else ties the two sides together.
 */
using System; 
using Nettention.Proud; 
 
namespace MM2CL 
{ 
/// <summary>
/// Holds the message IDs shared by Proxy and Stub. Each ID is 3000 plus a per-message offset, so
/// Res_EnterMatchServer is 4501 and Res_Error is 4506.
/// </summary>
public class Common 
{ 
	 
	/// <summary>
	/// These are compile-time constants so Stub can use them as switch case labels, and any two
	/// equal values would stop the switch from compiling. MatchReply, for example, works out to
	/// 3000 + 1504 = 4504.
	/// </summary>
	public const RmiID Res_EnterMatchServer = (RmiID)(3000 + 1501); 
	public const RmiID Res_MatchRequest = (RmiID)(3000 + 1502); 
	public const RmiID Res_CancelMatchRequest = (RmiID)(3000 + 1503); 
	public const RmiID MatchReply = (RmiID)(3000 + 1504); 
	public const RmiID Res_FriendlMatchRequest = (RmiID)(3000 + 1505); 
	public const RmiID Res_Error = (RmiID)(3000 + 1506); 
	/// <summary>
	/// Proxy.GetRmiIDList and the Stub property both return this same array, listed in the order
	/// the constants are declared.
	/// </summary>
	public static RmiID[] RmiIDList = new RmiID[] { 
		Res_EnterMatchServer, 
		Res_MatchRequest, 
		Res_CancelMatchRequest, 
		MatchReply, 
		Res_FriendlMatchRequest, 
		Res_Error 
	}; 
} 
/// <summary>
/// Each message has two overloads. One takes a single HostID and wraps it in a one-element array,
/// and the other sends one built message to every HostID in the array. Both end in the same RmiSend
/// call and return its bool result.
/// </summary>
public class Proxy : RmiProxy 
{ 
	 
	public const string RmiName_Res_EnterMatchServer = ""; 
	public const string RmiName_Res_MatchRequest = ""; 
	public const string RmiName_Res_CancelMatchRequest = ""; 
	public const string RmiName_MatchReply = ""; 
	public const string RmiName_Res_FriendlMatchRequest = ""; 
	public const string RmiName_Res_Error = ""; 
	public const string RmiName_First = ""; 
	 
	public bool Res_EnterMatchServer(HostID remote,RmiContext rmiContext) 
	{ 
		Message __msg = new Message(); 
		// Takes the core's current simple-packet setting before anything is written, so the header
		// and the arguments are built in that mode.
		__msg.SimplePacketMode = core.IsSimplePacketMode(); 
		RmiID __rmiID = Common.Res_EnterMatchServer; 
		// The RmiID must be the first value written, because Stub.ProcessReceivedMessage reads it
		// first to choose a handler. This message has no arguments, so the ID is the whole
		// payload.
		__msg.Write(__rmiID); 
		HostID[] __remote = new HostID[1]; 
		__remote[0] = remote; 
		// Passes the message ID again as RmiSend's last argument, and returns whatever RmiSend
		// reports back to the caller.
		return RmiSend(__remote,rmiContext,__msg,string.Empty,Common.Res_EnterMatchServer); 
	} 
	 
	public bool Res_EnterMatchServer(HostID[] remotes,RmiContext rmiContext) 
	{ 
		Message __msg = new Message(); 
		__msg.SimplePacketMode = core.IsSimplePacketMode(); 
		RmiID __rmiID = Common.Res_EnterMatchServer; 
		__msg.Write(__rmiID); 
		return RmiSend(remotes,rmiContext,__msg,string.Empty,Common.Res_EnterMatchServer); 
	} 
	 
	public bool Res_MatchRequest(HostID remote,RmiContext rmiContext,UInt64 sReq_Time,Int32 average_time) 
	{ 
		Message __msg = new Message(); 
		__msg.SimplePacketMode = core.IsSimplePacketMode(); 
		RmiID __rmiID = Common.Res_MatchRequest; 
		__msg.Write(__rmiID); 
		// sReq_Time goes in before average_time. ProcessReceivedMessage_Res_MatchRequest reads
		// them in this order, so swapping the two writes here alone would make the receiver
		// misread both values.
		Marshaler.Write(__msg,sReq_Time); 
		Marshaler.Write(__msg,average_time); 
		HostID[] __remote = new HostID[1]; 
		__remote[0] = remote; 
		return RmiSend(__remote,rmiContext,__msg,string.Empty,Common.Res_MatchRequest); 
	} 
	 
	public bool Res_MatchRequest(HostID[] remotes,RmiContext rmiContext,UInt64 sReq_Time,Int32 average_time) 
	{ 
		Message __msg = new Message(); 
		__msg.SimplePacketMode = core.IsSimplePacketMode(); 
		RmiID __rmiID = Common.Res_MatchRequest; 
		__msg.Write(__rmiID); 
		Marshaler.Write(__msg,sReq_Time); 
		Marshaler.Write(__msg,average_time); 
		return RmiSend(remotes,rmiContext,__msg,string.Empty,Common.Res_MatchRequest); 
	} 
	 
	public bool Res_CancelMatchRequest(HostID remote,RmiContext rmiContext) 
	{ 
		Message __msg = new Message(); 
		__msg.SimplePacketMode = core.IsSimplePacketMode(); 
		RmiID __rmiID = Common.Res_CancelMatchRequest; 
		__msg.Write(__rmiID); 
		HostID[] __remote = new HostID[1]; 
		__remote[0] = remote; 
		return RmiSend(__remote,rmiContext,__msg,string.Empty,Common.Res_CancelMatchRequest); 
	} 
	 
	public bool Res_CancelMatchRequest(HostID[] remotes,RmiContext rmiContext) 
	{ 
		Message __msg = new Message(); 
		__msg.SimplePacketMode = core.IsSimplePacketMode(); 
		RmiID __rmiID = Common.Res_CancelMatchRequest; 
		__msg.Write(__rmiID); 
		return RmiSend(remotes,rmiContext,__msg,string.Empty,Common.Res_CancelMatchRequest); 
	} 
	 
	/// <summary>
	/// Writes eight arguments after the ID, with strings mixed in among the integers. To add, drop
	/// or reorder a field, change both overloads and ProcessReceivedMessage_MatchReply at the same
	/// position.
	/// </summary>
	public bool MatchReply(HostID remote,RmiContext rmiContext,UInt64 user_id,UInt64 vs_user_id,string room_id,Int32 type,string server_ip,Int32 server_port,Int32 code,UInt64 sMatch_Time) 
	{ 
		Message __msg = new Message(); 
		__msg.SimplePacketMode = core.IsSimplePacketMode(); 
		RmiID __rmiID = Common.MatchReply; 
		__msg.Write(__rmiID); 
		Marshaler.Write(__msg,user_id); 
		Marshaler.Write(__msg,vs_user_id); 
		Marshaler.Write(__msg,room_id); 
		Marshaler.Write(__msg,type); 
		Marshaler.Write(__msg,server_ip); 
		Marshaler.Write(__msg,server_port); 
		Marshaler.Write(__msg,code); 
		Marshaler.Write(__msg,sMatch_Time); 
		HostID[] __remote = new HostID[1]; 
		__remote[0] = remote; 
		return RmiSend(__remote,rmiContext,__msg,string.Empty,Common.MatchReply); 
	} 
	 
	public bool MatchReply(HostID[] remotes,RmiContext rmiContext,UInt64 user_id,UInt64 vs_user_id,string room_id,Int32 type,string server_ip,Int32 server_port,Int32 code,UInt64 sMatch_Time) 
	{ 
		Message __msg = new Message(); 
		__msg.SimplePacketMode = core.IsSimplePacketMode(); 
		RmiID __rmiID = Common.MatchReply; 
		__msg.Write(__rmiID); 
		Marshaler.Write(__msg,user_id); 
		Marshaler.Write(__msg,vs_user_id); 
		Marshaler.Write(__msg,room_id); 
		Marshaler.Write(__msg,type); 
		Marshaler.Write(__msg,server_ip); 
		Marshaler.Write(__msg,server_port); 
		Marshaler.Write(__msg,code); 
		Marshaler.Write(__msg,sMatch_Time); 
		return RmiSend(remotes,rmiContext,__msg,string.Empty,Common.MatchReply); 
	} 
	 
	public bool Res_FriendlMatchRequest(HostID remote,RmiContext rmiContext,UInt64 match_idx) 
	{ 
		Message __msg = new Message(); 
		__msg.SimplePacketMode = core.IsSimplePacketMode(); 
		RmiID __rmiID = Common.Res_FriendlMatchRequest; 
		__msg.Write(__rmiID); 
		// match_idx is the only argument, so the payload is the ID followed by one unsigned 64-bit
		// value.
		Marshaler.Write(__msg,match_idx); 
		HostID[] __remote = new HostID[1]; 
		__remote[0] = remote; 
		return RmiSend(__remote,rmiContext,__msg,string.Empty,Common.Res_FriendlMatchRequest); 
	} 
	 
	public bool Res_FriendlMatchRequest(HostID[] remotes,RmiContext rmiContext,UInt64 match_idx) 
	{ 
		Message __msg = new Message(); 
		__msg.SimplePacketMode = core.IsSimplePacketMode(); 
		RmiID __rmiID = Common.Res_FriendlMatchRequest; 
		__msg.Write(__rmiID); 
		Marshaler.Write(__msg,match_idx); 
		return RmiSend(remotes,rmiContext,__msg,string.Empty,Common.Res_FriendlMatchRequest); 
	} 
	 
	public bool Res_Error(HostID remote,RmiContext rmiContext,Int32 error_idx) 
	{ 
		Message __msg = new Message(); 
		__msg.SimplePacketMode = core.IsSimplePacketMode(); 
		RmiID __rmiID = Common.Res_Error; 
		__msg.Write(__rmiID); 
		// error_idx is written as a 32-bit int, and ProcessReceivedMessage_Res_Error reads it back
		// with the same type.
		Marshaler.Write(__msg,error_idx); 
		HostID[] __remote = new HostID[1]; 
		__remote[0] = remote; 
		return RmiSend(__remote,rmiContext,__msg,string.Empty,Common.Res_Error); 
	} 
	 
	public bool Res_Error(HostID[] remotes,RmiContext rmiContext,Int32 error_idx) 
	{ 
		Message __msg = new Message(); 
		__msg.SimplePacketMode = core.IsSimplePacketMode(); 
		RmiID __rmiID = Common.Res_Error; 
		__msg.Write(__rmiID); 
		Marshaler.Write(__msg,error_idx); 
		return RmiSend(remotes,rmiContext,__msg,string.Empty,Common.Res_Error); 
	} 
	 

	/// <summary>
	/// Hands back the shared Common list, so this proxy claims the same six IDs that Stub
	/// dispatches.
	/// </summary>
	public override RmiID[] GetRmiIDList() 
	{ 
		return Common.RmiIDList; 
	} 
} 
/// <summary>
/// The application handles incoming calls by assigning the public delegate fields. The framework
/// calls ProcessReceivedMessage, which routes each message to one private handler, and that handler
/// invokes the matching delegate.
/// </summary>
public class Stub : RmiStub 
{ 
	 
	public const string RmiName_Res_EnterMatchServer = ""; 
	public const string RmiName_Res_MatchRequest = ""; 
	public const string RmiName_Res_CancelMatchRequest = ""; 
	public const string RmiName_MatchReply = ""; 
	public const string RmiName_Res_FriendlMatchRequest = ""; 
	public const string RmiName_Res_Error = ""; 
	public const string RmiName_First = ""; 
	 
	/// <summary>
	/// Each default handler returns false, so until the application assigns a real handler, every
	/// message of that type makes the stub call ShowNotImplementedRmiWarning. A replacement should
	/// return true once it has handled the call.
	/// </summary>
	public Res_EnterMatchServerDelegate Res_EnterMatchServer = (remote,rmiContext) => false; 
	public Res_MatchRequestDelegate Res_MatchRequest = (remote,rmiContext,sReq_Time,average_time) => false; 
	public Res_CancelMatchRequestDelegate Res_CancelMatchRequest = (remote,rmiContext) => false; 
	public MatchReplyDelegate MatchReply = (remote,rmiContext,user_id,vs_user_id,room_id,type,server_ip,server_port,code,sMatch_Time) => false; 
	public Res_FriendlMatchRequestDelegate Res_FriendlMatchRequest = (remote,rmiContext,match_idx) => false; 
	public Res_ErrorDelegate Res_Error = (remote,rmiContext,error_idx) => false; 
	/// <summary>
	/// Both profiling hooks default to doing nothing and are only called when enableStubProfiling
	/// is set.
	/// </summary>
	public AfterRmiInvocationDelegate AfterRmiInvocation = delegate(AfterRmiSummary summary) {return;}; 
	public BeforeRmiInvocationDelegate BeforeRmiInvocation = delegate(BeforeRmiSummary summary) {return;}; 
	 
	/// <summary>
	/// Returns true once a handler has been called. It returns false when the ID cannot be read or
	/// is not one of the six, and in both of those cases it first restores the read offset so the
	/// message is left as it arrived.
	/// </summary>
	public override bool ProcessReceivedMessage(ReceivedMessage pa, object hostTag) 
	{ 
		HostID remote=pa.RemoteHostID; 
		// An unknown sender only triggers a warning, and processing goes on with HostID_None as
		// the remote.
		if(remote==HostID.HostID_None) 
		{ 
			base.ShowUnknownHostIDWarning(remote); 
		} 
		Message __msg = pa.ReadOnlyMessage; 
		// Saves the offset before the ID is read, so both failure paths can rewind past the ID
		// they may have consumed.
		int __pos = __msg.ReadOffset; 
		RmiID rmiID=(RmiID)0; 
		if( !__msg.Read(out rmiID) ) 
		{ 
			__msg.ReadOffset = __pos; 
			return false; 
		} 
		// An ID read as 4504 matches Common.MatchReply and goes to
		// ProcessReceivedMessage_MatchReply. Each case breaks to the shared return true, whatever
		// the delegate returned.
		switch( rmiID) 
		{ 
			 
		case Common.Res_EnterMatchServer: 
		{ 
			ProcessReceivedMessage_Res_EnterMatchServer(__msg,pa,hostTag,remote); 
			break; 
		} 
			 
		case Common.Res_MatchRequest: 
		{ 
			ProcessReceivedMessage_Res_MatchRequest(__msg,pa,hostTag,remote); 
			break; 
		} 
			 
		case Common.Res_CancelMatchRequest: 
		{ 
			ProcessReceivedMessage_Res_CancelMatchRequest(__msg,pa,hostTag,remote); 
			break; 
		} 
			 
		case Common.MatchReply: 
		{ 
			ProcessReceivedMessage_MatchReply(__msg,pa,hostTag,remote); 
			break; 
		} 
			 
		case Common.Res_FriendlMatchRequest: 
		{ 
			ProcessReceivedMessage_Res_FriendlMatchRequest(__msg,pa,hostTag,remote); 
			break; 
		} 
			 
		case Common.Res_Error: 
		{ 
			ProcessReceivedMessage_Res_Error(__msg,pa,hostTag,remote); 
			break; 
		} 
			 
		// Any ID outside the six, such as 4507, rewinds and reports the message as not handled.
		default: 
		{ 
			__msg.ReadOffset = __pos; 
			return false; 
		} 
		} 

		return true; 
	} 
	 
	/// <summary>
	/// Every handler follows the same steps. It builds an RmiContext from the received message,
	/// reads the arguments, and calls PostCheckReadMessage. It then sends an optional debug
	/// notification and an optional before-profiling summary, times the delegate call, warns if the
	/// delegate returns false, and sends an optional after-profiling summary.
	/// </summary>
	private void ProcessReceivedMessage_Res_EnterMatchServer(Message __msg, ReceivedMessage pa, object hostTag, HostID remote) 
	{ 
		// The delegate gets a fresh context on each call, carrying the sender, relay flag, host
		// tag, encryption and compression mode taken from the received message.
		RmiContext rmiContext = new RmiContext(); 
		rmiContext.sentFrom = pa.RemoteHostID; 
		rmiContext.relayed = pa.IsRelayed; 
		rmiContext.hostTag = hostTag; 
		rmiContext.encryptMode = pa.EncryptMode; 
		rmiContext.compressMode = pa.CompressMode; 
		// Called only after the last argument has been read. This message has no arguments, so it
		// follows straight after the context is built.
		core.PostCheckReadMessage(__msg,string.Empty); 
		 
		if(enableNotifyCallFromStub) 
		{ 
			String debugStr=""; 
			NotifyCallFromStub(Common.Res_EnterMatchServer,string.Empty,debugStr); 
		} 
		 
		if(enableStubProfiling) 
		{ 
			BeforeRmiSummary summary = new BeforeRmiSummary(); 
			summary.rmiID = Common.Res_EnterMatchServer; 
			summary.rmiName = string.Empty; 
			summary.hostID = remote; 
			summary.hostTag = hostTag; 
			BeforeRmiInvocation(summary); 
		} 
 
		// The start time is taken even when profiling is off. elapsedTime covers the delegate call
		// and any not-implemented warning: a start of 1000 ms and an end of 1012 ms gives 12.
		long beginTime=PreciseCurrentTime.GetTimeMs(); 
		bool ret = Res_EnterMatchServer(remote,rmiContext); 
		if( !ret ) 
		{ 
			core.ShowNotImplementedRmiWarning(string.Empty); 
		} 
		if(enableStubProfiling) 
		{ 
			AfterRmiSummary summary = new AfterRmiSummary(); 
			summary.rmiID = Common.Res_EnterMatchServer; 
			summary.rmiName = string.Empty; 
			summary.hostID = remote; 
			summary.hostTag = hostTag; 
			summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-beginTime; 
			AfterRmiInvocation(summary); 
		} 
	} 
	 
	private void ProcessReceivedMessage_Res_MatchRequest(Message __msg, ReceivedMessage pa, object hostTag, HostID remote) 
	{ 
		RmiContext rmiContext = new RmiContext(); 
		rmiContext.sentFrom = pa.RemoteHostID; 
		rmiContext.relayed = pa.IsRelayed; 
		rmiContext.hostTag = hostTag; 
		rmiContext.encryptMode = pa.EncryptMode; 
		rmiContext.compressMode = pa.CompressMode; 
		UInt64 sReq_Time; 
		// Reads in the order the Proxy wrote the values, sReq_Time first and then average_time.
		Marshaler.Read(__msg,out sReq_Time); 
		Int32 average_time; 
		Marshaler.Read(__msg,out average_time); 
		core.PostCheckReadMessage(__msg,string.Empty); 
		 
		if(enableNotifyCallFromStub) 
		{ 
			String debugStr=""; 
			// Each argument is followed by a comma, so sReq_Time 5 and average_time 7 give "5,7,".
			debugStr += sReq_Time.ToString()+","; 
			debugStr += average_time.ToString()+","; 
			NotifyCallFromStub(Common.Res_MatchRequest,string.Empty,debugStr); 
		} 
		 
		if(enableStubProfiling) 
		{ 
			BeforeRmiSummary summary = new BeforeRmiSummary(); 
			summary.rmiID = Common.Res_MatchRequest; 
			summary.rmiName = string.Empty; 
			summary.hostID = remote; 
			summary.hostTag = hostTag; 
			BeforeRmiInvocation(summary); 
		} 
 
		long beginTime=PreciseCurrentTime.GetTimeMs(); 
		bool ret = Res_MatchRequest(remote,rmiContext,sReq_Time,average_time); 
		if( !ret ) 
		{ 
			core.ShowNotImplementedRmiWarning(string.Empty); 
		} 
		if(enableStubProfiling) 
		{ 
			AfterRmiSummary summary = new AfterRmiSummary(); 
			summary.rmiID = Common.Res_MatchRequest; 
			summary.rmiName = string.Empty; 
			summary.hostID = remote; 
			summary.hostTag = hostTag; 
			summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-beginTime; 
			AfterRmiInvocation(summary); 
		} 
	} 
	 
	private void ProcessReceivedMessage_Res_CancelMatchRequest(Message __msg, ReceivedMessage pa, object hostTag, HostID remote) 
	{ 
		RmiContext rmiContext = new RmiContext(); 
		rmiContext.sentFrom = pa.RemoteHostID; 
		rmiContext.relayed = pa.IsRelayed; 
		rmiContext.hostTag = hostTag; 
		rmiContext.encryptMode = pa.EncryptMode; 
		rmiContext.compressMode = pa.CompressMode; 
		core.PostCheckReadMessage(__msg,string.Empty); 
		 
		if(enableNotifyCallFromStub) 
		{ 
			String debugStr=""; 
			NotifyCallFromStub(Common.Res_CancelMatchRequest,string.Empty,debugStr); 
		} 
		 
		if(enableStubProfiling) 
		{ 
			BeforeRmiSummary summary = new BeforeRmiSummary(); 
			summary.rmiID = Common.Res_CancelMatchRequest; 
			summary.rmiName = string.Empty; 
			summary.hostID = remote; 
			summary.hostTag = hostTag; 
			BeforeRmiInvocation(summary); 
		} 
 
		long beginTime=PreciseCurrentTime.GetTimeMs(); 
		bool ret = Res_CancelMatchRequest(remote,rmiContext); 
		if( !ret ) 
		{ 
			core.ShowNotImplementedRmiWarning(string.Empty); 
		} 
		if(enableStubProfiling) 
		{ 
			AfterRmiSummary summary = new AfterRmiSummary(); 
			summary.rmiID = Common.Res_CancelMatchRequest; 
			summary.rmiName = string.Empty; 
			summary.hostID = remote; 
			summary.hostTag = hostTag; 
			summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-beginTime; 
			AfterRmiInvocation(summary); 
		} 
	} 
	 
	/// <summary>
	/// Decodes the eight MatchReply arguments in the exact order both Proxy.MatchReply overloads
	/// write them, then runs the common notify, profile and invoke steps.
	/// </summary>
	private void ProcessReceivedMessage_MatchReply(Message __msg, ReceivedMessage pa, object hostTag, HostID remote) 
	{ 
		RmiContext rmiContext = new RmiContext(); 
		rmiContext.sentFrom = pa.RemoteHostID; 
		rmiContext.relayed = pa.IsRelayed; 
		rmiContext.hostTag = hostTag; 
		rmiContext.encryptMode = pa.EncryptMode; 
		rmiContext.compressMode = pa.CompressMode; 
		UInt64 user_id; 
		Marshaler.Read(__msg,out user_id); 
		UInt64 vs_user_id; 
		Marshaler.Read(__msg,out vs_user_id); 
		String room_id; 
		Marshaler.Read(__msg,out room_id); 
		Int32 type; 
		Marshaler.Read(__msg,out type); 
		String server_ip; 
		Marshaler.Read(__msg,out server_ip); 
		Int32 server_port; 
		Marshaler.Read(__msg,out server_port); 
		Int32 code; 
		Marshaler.Read(__msg,out code); 
		UInt64 sMatch_Time; 
		Marshaler.Read(__msg,out sMatch_Time); 
		// Runs after the eighth value, sMatch_Time, so the check sees the read offset at the end
		// of the arguments.
		core.PostCheckReadMessage(__msg,string.Empty); 
		 
		if(enableNotifyCallFromStub) 
		{ 
			String debugStr=""; 
			debugStr += user_id.ToString()+","; 
			debugStr += vs_user_id.ToString()+","; 
			debugStr += room_id.ToString()+","; 
			debugStr += type.ToString()+","; 
			debugStr += server_ip.ToString()+","; 
			debugStr += server_port.ToString()+","; 
			debugStr += code.ToString()+","; 
			debugStr += sMatch_Time.ToString()+","; 
			// The debug string lists all eight values with a comma after each, ending in a
			// trailing comma after sMatch_Time.
			NotifyCallFromStub(Common.MatchReply,string.Empty,debugStr); 
		} 
		 
		if(enableStubProfiling) 
		{ 
			BeforeRmiSummary summary = new BeforeRmiSummary(); 
			summary.rmiID = Common.MatchReply; 
			summary.rmiName = string.Empty; 
			summary.hostID = remote; 
			summary.hostTag = hostTag; 
			BeforeRmiInvocation(summary); 
		} 
 
		long beginTime=PreciseCurrentTime.GetTimeMs(); 
		// The delegate gets the decoded values in declaration order, with the remote HostID and
		// the context in front.
		bool ret = MatchReply(remote,rmiContext,user_id,vs_user_id,room_id,type,server_ip,server_port,code,sMatch_Time); 
		if( !ret ) 
		{ 
			core.ShowNotImplementedRmiWarning(string.Empty); 
		} 
		if(enableStubProfiling) 
		{ 
			AfterRmiSummary summary = new AfterRmiSummary(); 
			summary.rmiID = Common.MatchReply; 
			summary.rmiName = string.Empty; 
			summary.hostID = remote; 
			summary.hostTag = hostTag; 
			summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-beginTime; 
			AfterRmiInvocation(summary); 
		} 
	} 
	 
	private void ProcessReceivedMessage_Res_FriendlMatchRequest(Message __msg, ReceivedMessage pa, object hostTag, HostID remote) 
	{ 
		RmiContext rmiContext = new RmiContext(); 
		rmiContext.sentFrom = pa.RemoteHostID; 
		rmiContext.relayed = pa.IsRelayed; 
		rmiContext.hostTag = hostTag; 
		rmiContext.encryptMode = pa.EncryptMode; 
		rmiContext.compressMode = pa.CompressMode; 
		UInt64 match_idx; 
		// match_idx is the single value that Proxy.Res_FriendlMatchRequest writes after the ID.
		Marshaler.Read(__msg,out match_idx); 
		core.PostCheckReadMessage(__msg,string.Empty); 
		 
		if(enableNotifyCallFromStub) 
		{ 
			String debugStr=""; 
			debugStr += match_idx.ToString()+","; 
			NotifyCallFromStub(Common.Res_FriendlMatchRequest,string.Empty,debugStr); 
		} 
		 
		if(enableStubProfiling) 
		{ 
			BeforeRmiSummary summary = new BeforeRmiSummary(); 
			summary.rmiID = Common.Res_FriendlMatchRequest; 
			summary.rmiName = string.Empty; 
			summary.hostID = remote; 
			summary.hostTag = hostTag; 
			BeforeRmiInvocation(summary); 
		} 
 
		long beginTime=PreciseCurrentTime.GetTimeMs(); 
		bool ret = Res_FriendlMatchRequest(remote,rmiContext,match_idx); 
		if( !ret ) 
		{ 
			core.ShowNotImplementedRmiWarning(string.Empty); 
		} 
		if(enableStubProfiling) 
		{ 
			AfterRmiSummary summary = new AfterRmiSummary(); 
			summary.rmiID = Common.Res_FriendlMatchRequest; 
			summary.rmiName = string.Empty; 
			summary.hostID = remote; 
			summary.hostTag = hostTag; 
			summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-beginTime; 
			AfterRmiInvocation(summary); 
		} 
	} 
	 
	private void ProcessReceivedMessage_Res_Error(Message __msg, ReceivedMessage pa, object hostTag, HostID remote) 
	{ 
		RmiContext rmiContext = new RmiContext(); 
		rmiContext.sentFrom = pa.RemoteHostID; 
		rmiContext.relayed = pa.IsRelayed; 
		rmiContext.hostTag = hostTag; 
		rmiContext.encryptMode = pa.EncryptMode; 
		rmiContext.compressMode = pa.CompressMode; 
		Int32 error_idx; 
		// error_idx is read as a 32-bit int to match Proxy.Res_Error.
		Marshaler.Read(__msg,out error_idx); 
		core.PostCheckReadMessage(__msg,string.Empty); 
		 
		if(enableNotifyCallFromStub) 
		{ 
			String debugStr=""; 
			debugStr += error_idx.ToString()+","; 
			NotifyCallFromStub(Common.Res_Error,string.Empty,debugStr); 
		} 
		 
		if(enableStubProfiling) 
		{ 
			BeforeRmiSummary summary = new BeforeRmiSummary(); 
			summary.rmiID = Common.Res_Error; 
			summary.rmiName = string.Empty; 
			summary.hostID = remote; 
			summary.hostTag = hostTag; 
			BeforeRmiInvocation(summary); 
		} 
 
		long beginTime=PreciseCurrentTime.GetTimeMs(); 
		// A false result only produces a warning, and ProcessReceivedMessage still returns true
		// for this message.
		bool ret = Res_Error(remote,rmiContext,error_idx); 
		if( !ret ) 
		{ 
			core.ShowNotImplementedRmiWarning(string.Empty); 
		} 
		if(enableStubProfiling) 
		{ 
			AfterRmiSummary summary = new AfterRmiSummary(); 
			summary.rmiID = Common.Res_Error; 
			summary.rmiName = string.Empty; 
			summary.hostID = remote; 
			summary.hostTag = hostTag; 
			summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-beginTime; 
			AfterRmiInvocation(summary); 
		} 
	} 
	 
	/// <summary>
	/// These signatures must match the argument lists read by the handlers above. The bool result
	/// tells the stub whether the call was handled.
	/// </summary>
	public delegate bool Res_EnterMatchServerDelegate(HostID remote,RmiContext rmiContext); 
	public delegate bool Res_MatchRequestDelegate(HostID remote,RmiContext rmiContext,UInt64 sReq_Time,Int32 average_time); 
	public delegate bool Res_CancelMatchRequestDelegate(HostID remote,RmiContext rmiContext); 
	public delegate bool MatchReplyDelegate(HostID remote,RmiContext rmiContext,UInt64 user_id,UInt64 vs_user_id,string room_id,Int32 type,string server_ip,Int32 server_port,Int32 code,UInt64 sMatch_Time); 
	public delegate bool Res_FriendlMatchRequestDelegate(HostID remote,RmiContext rmiContext,UInt64 match_idx); 
	public delegate bool Res_ErrorDelegate(HostID remote,RmiContext rmiContext,Int32 error_idx); 
	/// <summary>
	/// Same shared Common array that Proxy returns, here exposed as a property override.
	/// </summary>
	public override RmiID[] GetRmiIDList{ 
		get 
		{ 
			return Common.RmiIDList; 
		} 
	} 

} 
} 
