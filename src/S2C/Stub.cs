/*
 * Dispatches incoming server-to-client remote calls to handlers that application code assigns.
 * Stub derives from the library's RmiStub. The library passes each received message to
 * ProcessReceivedMessage, which reads a leading RmiID and switches on it to one private
 * ProcessReceivedMessage_ method per call. Each such method builds an RmiContext from the received
 * message, reads the arguments in a fixed order, and optionally reports the call as text. It then
 * invokes the matching public delegate field, wrapped in optional before and after profiling
 * callbacks. The delegate fields are the shared state between the application and the dispatcher:
 * the application overwrites them, and the dispatcher only reads them.
 */
namespace S2C
{
	/** Declaration of rmi::Stub class.
	It invokes callback functions when it receives remote calls from remote peers. */
	public class Stub :Nettention.Proud.RmiStub
	{
		/** Definition of RMI name */
		public const string RmiName_S2CReEnterCh = "";
		/// <summary>
		/// Each public name constant pairs with the private RmiID constant of the same suffix
		/// below. The handlers in this class never read these name constants themselves.
		/// </summary>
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

		/** Definition of RMI name : only for internal */
		public const string RmiName_First = "";

		/// <summary>
		/// These IDs must equal the ones the sending side writes, or messages fall into the default
		/// branch and are dropped. They run 9501 to 9519 without gaps, and the last one jumps to
		/// 9599.
		/// </summary>
		private const Nettention.Proud.RmiID RmiID_S2CReEnterCh = Nettention.Proud.RmiID.RmiID_None + 9501;
		/// <summary>
		/// Every ID must be distinct, because the switch in ProcessReceivedMessage uses these
		/// constants as case labels, and C# rejects duplicate constant case labels at compile time.
		/// Each value is an offset added to RmiID.RmiID_None, so it takes the enum type and can be
		/// used directly in the switch.
		/// </summary>
		private const Nettention.Proud.RmiID RmiID_S2CBroadCast_Msg = Nettention.Proud.RmiID.RmiID_None + 9502;
		private const Nettention.Proud.RmiID RmiID_S2CWhisper_Msg = Nettention.Proud.RmiID.RmiID_None + 9503;
		private const Nettention.Proud.RmiID RmiID_S2CReMakeGuild = Nettention.Proud.RmiID.RmiID_None + 9504;
		private const Nettention.Proud.RmiID RmiID_S2CReEnterGuild_Channel = Nettention.Proud.RmiID.RmiID_None + 9505;
		private const Nettention.Proud.RmiID RmiID_S2CUpdate_GuildInfo = Nettention.Proud.RmiID.RmiID_None + 9506;
		private const Nettention.Proud.RmiID RmiID_S2CReOut_of_Guild_Channel = Nettention.Proud.RmiID.RmiID_None + 9507;
		private const Nettention.Proud.RmiID RmiID_S2CReOut_of_Guild_ChannelForGuildMember = Nettention.Proud.RmiID.RmiID_None + 9508;
		private const Nettention.Proud.RmiID RmiID_S2CWasUpdateDone = Nettention.Proud.RmiID.RmiID_None + 9509;
		private const Nettention.Proud.RmiID RmiID_S2CSuccInsertFriendMatch = Nettention.Proud.RmiID.RmiID_None + 9510;
		private const Nettention.Proud.RmiID RmiID_S2CSuccDeleteFriendMatch = Nettention.Proud.RmiID.RmiID_None + 9511;
		private const Nettention.Proud.RmiID RmiID_S2CKickUser = Nettention.Proud.RmiID.RmiID_None + 9512;
		private const Nettention.Proud.RmiID RmiID_S2CLogout = Nettention.Proud.RmiID.RmiID_None + 9513;
		private const Nettention.Proud.RmiID RmiID_S2CReFail = Nettention.Proud.RmiID.RmiID_None + 9514;
		private const Nettention.Proud.RmiID RmiID_S2CDonatedWASUpdateDone = Nettention.Proud.RmiID.RmiID_None + 9515;
		private const Nettention.Proud.RmiID RmiID_S2C_Update_GuildUserIDxInfo = Nettention.Proud.RmiID.RmiID_None + 9516;
		private const Nettention.Proud.RmiID RmiID_S2CRequest_FriendlyBattle = Nettention.Proud.RmiID.RmiID_None + 9517;
		private const Nettention.Proud.RmiID RmiID_S2CResponse_FriendlyBattle = Nettention.Proud.RmiID.RmiID_None + 9518;
		private const Nettention.Proud.RmiID RmiID_S2CCancel_FriendlyBattle = Nettention.Proud.RmiID.RmiID_None + 9519;
		/// <summary>
		/// This ID sits apart from the contiguous 9501 to 9519 block.
		/// </summary>
		private const Nettention.Proud.RmiID RmiID_S2CSystemMsg = Nettention.Proud.RmiID.RmiID_None + 9599;

		/// <summary>
		/// Every handler delegate has the same first two parameters: the sender's HostID and the
		/// per-call RmiContext. The message arguments follow, in the same order the matching
		/// ProcessReceivedMessage_ method reads them from the wire. The bool result tells the
		/// dispatcher whether the call was handled.
		/// </summary>
		public delegate bool S2CReEnterChDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong user_id , int ch ) ;
		public delegate bool S2CBroadCast_MsgDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong user_id , string user_Name , int ch , string msg ) ;
		public delegate bool S2CWhisper_MsgDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong user_id , string user_Name , ulong to_user_id , string msg ) ;
		/// <summary>
		/// The argument order here begins with ch, not user_id. The wire order differs per message,
		/// so each delegate's parameter list, not a common pattern, decides the layout.
		/// </summary>
		public delegate bool S2CReMakeGuildDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , int ch , ulong Guild_idx , ulong user_id , bool bResult ) ;
		public delegate bool S2CReEnterGuild_ChannelDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong user_id , ulong Guild_idx , string Guild_name ) ;
		public delegate bool S2CUpdate_GuildInfoDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx ) ;
		/// <summary>
		/// This signature and the one for S2CReOut_of_Guild_ChannelForGuildMember are identical.
		/// The two calls are told apart only by their RmiID, never by their payload.
		/// </summary>
		public delegate bool S2CReOut_of_Guild_ChannelDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , ulong user_id , string user_name ) ;
		public delegate bool S2CReOut_of_Guild_ChannelForGuildMemberDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , ulong user_id , string user_name ) ;
		public delegate bool S2CWasUpdateDoneDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , ulong info_idx ) ;
		public delegate bool S2CSuccInsertFriendMatchDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , string sUserName , ulong match_idx ) ;
		public delegate bool S2CSuccDeleteFriendMatchDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , string sUserName , ulong match_idx ) ;
		/// <summary>
		/// S2CKickUser and S2CLogout share the same (Guild_idx, user_id) payload. Only the RmiID
		/// chooses which one fires.
		/// </summary>
		public delegate bool S2CKickUserDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , ulong user_id ) ;
		public delegate bool S2CLogoutDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , ulong user_id ) ;
		public delegate bool S2CReFailDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , int code ) ;
		public delegate bool S2CDonatedWASUpdateDoneDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong info_idx , ulong receive_user_idx , int ngunMasterID , int ncount , string Send_user_name ) ;
		/// <summary>
		/// This is the only delegate whose argument is a collection. Its list is produced by a
		/// separate marshaler (MafiaPacket.MafiaMarshaler), not by the library's Marshaler.
		/// </summary>
		public delegate bool S2C_Update_GuildUserIDxInfoDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , System.Collections.Generic.List<ulong> UserIDxArray ) ;
		/// <summary>
		/// This is the widest payload: ten arguments, read in exactly this order. Inserting,
		/// removing or reordering a parameter here also requires the same change in the reader and
		/// in the sender's writer, or every later field will be misread.
		/// </summary>
		public delegate bool S2CRequest_FriendlyBattleDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong from_user_id , string from_name , int from_Lv , int from_fame , ulong to_user_id , int mapid , int game_type , ulong match_idx , string from_sfamilyName , int from_nfamilyidx ) ;
		public delegate bool S2CResponse_FriendlyBattleDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , int reason , ulong match_idx ) ;
		public delegate bool S2CCancel_FriendlyBattleDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong from_user_id , ulong to_user_id ) ;
		public delegate bool S2CSystemMsgDelegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , int nSystemIdx , string msg ) ;
		// for internal use and ignore this
		private static Nettention.Proud.RmiStub.AfterRmiInvocationDelegate _AfterRmiInvocationDelegate;
		// for internal use and ignore this
		private static Nettention.Proud.RmiStub.BeforeRmiInvocationDelegate _BeforeRmiInvocationDelegate;
		// for internal use and ignore this
		private static S2CReEnterChDelegate _S2CReEnterChDelegate;
		// for internal use and ignore this
		private static S2CBroadCast_MsgDelegate _S2CBroadCast_MsgDelegate;
		// for internal use and ignore this
		private static S2CWhisper_MsgDelegate _S2CWhisper_MsgDelegate;
		// for internal use and ignore this
		private static S2CReMakeGuildDelegate _S2CReMakeGuildDelegate;
		// for internal use and ignore this
		private static S2CReEnterGuild_ChannelDelegate _S2CReEnterGuild_ChannelDelegate;
		// for internal use and ignore this
		private static S2CUpdate_GuildInfoDelegate _S2CUpdate_GuildInfoDelegate;
		// for internal use and ignore this
		private static S2CReOut_of_Guild_ChannelDelegate _S2CReOut_of_Guild_ChannelDelegate;
		// for internal use and ignore this
		private static S2CReOut_of_Guild_ChannelForGuildMemberDelegate _S2CReOut_of_Guild_ChannelForGuildMemberDelegate;
		// for internal use and ignore this
		private static S2CWasUpdateDoneDelegate _S2CWasUpdateDoneDelegate;
		// for internal use and ignore this
		private static S2CSuccInsertFriendMatchDelegate _S2CSuccInsertFriendMatchDelegate;
		// for internal use and ignore this
		private static S2CSuccDeleteFriendMatchDelegate _S2CSuccDeleteFriendMatchDelegate;
		// for internal use and ignore this
		private static S2CKickUserDelegate _S2CKickUserDelegate;
		// for internal use and ignore this
		private static S2CLogoutDelegate _S2CLogoutDelegate;
		// for internal use and ignore this
		private static S2CReFailDelegate _S2CReFailDelegate;
		// for internal use and ignore this
		private static S2CDonatedWASUpdateDoneDelegate _S2CDonatedWASUpdateDoneDelegate;
		// for internal use and ignore this
		private static S2C_Update_GuildUserIDxInfoDelegate _S2C_Update_GuildUserIDxInfoDelegate;
		// for internal use and ignore this
		private static S2CRequest_FriendlyBattleDelegate _S2CRequest_FriendlyBattleDelegate;
		// for internal use and ignore this
		private static S2CResponse_FriendlyBattleDelegate _S2CResponse_FriendlyBattleDelegate;
		// for internal use and ignore this
		private static S2CCancel_FriendlyBattleDelegate _S2CCancel_FriendlyBattleDelegate;
		// for internal use and ignore this
		private static S2CSystemMsgDelegate _S2CSystemMsgDelegate;

		/// <summary>
		/// The default is a no-op. The dispatcher calls AfterRmiInvocation only when the inherited
		/// enableStubProfiling flag is on, and passes the call's ID, host, host tag and elapsed
		/// milliseconds.
		/// </summary>
		public Nettention.Proud.RmiStub.AfterRmiInvocationDelegate AfterRmiInvocation = new Nettention.Proud.RmiStub.AfterRmiInvocationDelegate(delegate(Nettention.Proud.AfterRmiSummary summary) { });
		/// <summary>
		/// The default is a no-op. The dispatcher calls BeforeRmiInvocation just before the handler
		/// runs, and only while enableStubProfiling is set.
		/// </summary>
		public Nettention.Proud.RmiStub.BeforeRmiInvocationDelegate BeforeRmiInvocation = new Nettention.Proud.RmiStub.BeforeRmiInvocationDelegate(delegate(Nettention.Proud.BeforeRmiSummary summary) { });
		/// <summary>
		/// Every default handler returns false, which makes the dispatcher call
		/// core.ShowNotImplementedRmiWarning. A replacement handler must return true to mark the
		/// call as handled. None of these fields may be set to null, because the dispatcher invokes
		/// them directly and a null delegate would throw NullReferenceException.
		/// </summary>
		public S2CReEnterChDelegate S2CReEnterCh = new S2CReEnterChDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong user_id , int ch ) { return false; } );
		public S2CBroadCast_MsgDelegate S2CBroadCast_Msg = new S2CBroadCast_MsgDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong user_id , string user_Name , int ch , string msg ) { return false; } );
		public S2CWhisper_MsgDelegate S2CWhisper_Msg = new S2CWhisper_MsgDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong user_id , string user_Name , ulong to_user_id , string msg ) { return false; } );
		public S2CReMakeGuildDelegate S2CReMakeGuild = new S2CReMakeGuildDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , int ch , ulong Guild_idx , ulong user_id , bool bResult ) { return false; } );
		public S2CReEnterGuild_ChannelDelegate S2CReEnterGuild_Channel = new S2CReEnterGuild_ChannelDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong user_id , ulong Guild_idx , string Guild_name ) { return false; } );
		public S2CUpdate_GuildInfoDelegate S2CUpdate_GuildInfo = new S2CUpdate_GuildInfoDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx ) { return false; } );
		public S2CReOut_of_Guild_ChannelDelegate S2CReOut_of_Guild_Channel = new S2CReOut_of_Guild_ChannelDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , ulong user_id , string user_name ) { return false; } );
		public S2CReOut_of_Guild_ChannelForGuildMemberDelegate S2CReOut_of_Guild_ChannelForGuildMember = new S2CReOut_of_Guild_ChannelForGuildMemberDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , ulong user_id , string user_name ) { return false; } );
		public S2CWasUpdateDoneDelegate S2CWasUpdateDone = new S2CWasUpdateDoneDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , ulong info_idx ) { return false; } );
		public S2CSuccInsertFriendMatchDelegate S2CSuccInsertFriendMatch = new S2CSuccInsertFriendMatchDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , string sUserName , ulong match_idx ) { return false; } );
		public S2CSuccDeleteFriendMatchDelegate S2CSuccDeleteFriendMatch = new S2CSuccDeleteFriendMatchDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , string sUserName , ulong match_idx ) { return false; } );
		public S2CKickUserDelegate S2CKickUser = new S2CKickUserDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , ulong user_id ) { return false; } );
		public S2CLogoutDelegate S2CLogout = new S2CLogoutDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong Guild_idx , ulong user_id ) { return false; } );
		public S2CReFailDelegate S2CReFail = new S2CReFailDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , int code ) { return false; } );
		public S2CDonatedWASUpdateDoneDelegate S2CDonatedWASUpdateDone = new S2CDonatedWASUpdateDoneDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong info_idx , ulong receive_user_idx , int ngunMasterID , int ncount , string Send_user_name ) { return false; } );
		/// <summary>
		/// The list passed to this handler is the one the custom marshaler produced for this
		/// message. The dispatcher does not touch it after the handler returns.
		/// </summary>
		public S2C_Update_GuildUserIDxInfoDelegate S2C_Update_GuildUserIDxInfo = new S2C_Update_GuildUserIDxInfoDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , System.Collections.Generic.List<ulong> UserIDxArray ) { return false; } );
		/// <summary>
		/// The default handler for the ten-argument request ignores every value and returns false,
		/// like the others, so an unassigned handler only produces the not-implemented warning.
		/// </summary>
		public S2CRequest_FriendlyBattleDelegate S2CRequest_FriendlyBattle = new S2CRequest_FriendlyBattleDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong from_user_id , string from_name , int from_Lv , int from_fame , ulong to_user_id , int mapid , int game_type , ulong match_idx , string from_sfamilyName , int from_nfamilyidx ) { return false; } );
		public S2CResponse_FriendlyBattleDelegate S2CResponse_FriendlyBattle = new S2CResponse_FriendlyBattleDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , int reason , ulong match_idx ) { return false; } );
		public S2CCancel_FriendlyBattleDelegate S2CCancel_FriendlyBattle = new S2CCancel_FriendlyBattleDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , ulong from_user_id , ulong to_user_id ) { return false; } );
		/// <summary>
		/// The S2CSystemMsg handler is reached through the ID that sits apart from the 9501 to 9519
		/// run. Otherwise it is dispatched exactly like the others.
		/// </summary>
		public S2CSystemMsgDelegate S2CSystemMsg = new S2CSystemMsgDelegate(delegate(Nettention.Proud.HostID remote,Nettention.Proud.RmiContext rmiContext , int nSystemIdx , string msg ) { return false; } );

		/// <summary>
		/// This is the entry point the base RmiStub calls for every received message. It returns
		/// true when the leading ID belongs to this stub and a handler method ran. It returns
		/// false, with the read position restored, when the ID cannot be read or is not one of the
		/// twenty known IDs. The handler delegate's own bool result does not change this return
		/// value.
		/// </summary>
		public override bool ProcessReceivedMessage(Nettention.Proud.ReceivedMessage pa, object hostTag)
		{
			// The remote host ID is taken once here and passed to every handler method. The
			// handler methods read pa.RemoteHostID again for the context's sentFrom field.
			Nettention.Proud.HostID remote = pa.RemoteHostID;
			// A missing host ID only triggers a warning. Processing continues, and the handler
			// still runs with HostID_None as its remote argument.
			if(remote == Nettention.Proud.HostID.HostID_None)
				base.ShowUnknownHostIDWarning(remote);
			Nettention.Proud.Message __msg = pa.ReadOnlyMessage;
			// The read offset is saved before the ID is consumed, so that both failure paths below
			// can rewind the message to where it started.
			int originalReadOffset = __msg.ReadOffset;
			Nettention.Proud.RmiID __msgID = Nettention.Proud.RmiID.RmiID_None;
			// The RmiID is the first field of every message this stub accepts. If it cannot be
			// read, nothing else is attempted.
			if(__msg.Read(out __msgID)==false)
			{
				// Rewinding before returning false leaves the message unread, exactly as it
				// arrived.
				__msg.ReadOffset = originalReadOffset;
				return false;
			}

			// Each case hands the same four values to one handler method: the message, whose read
			// position is now just past the ID, the received message, the host tag and the remote
			// ID. The handler then reads the arguments from that position.
			switch(__msgID)
			{
				// Example: a message whose leading ID is RmiID_None + 9501 takes this branch.
				// ProcessReceivedMessage_S2CReEnterCh then reads a ulong and an int, and the
				// method returns true.
				case RmiID_S2CReEnterCh:
				{
					ProcessReceivedMessage_S2CReEnterCh(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CBroadCast_Msg:
				{
					ProcessReceivedMessage_S2CBroadCast_Msg(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CWhisper_Msg:
				{
					ProcessReceivedMessage_S2CWhisper_Msg(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CReMakeGuild:
				{
					ProcessReceivedMessage_S2CReMakeGuild(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CReEnterGuild_Channel:
				{
					ProcessReceivedMessage_S2CReEnterGuild_Channel(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CUpdate_GuildInfo:
				{
					ProcessReceivedMessage_S2CUpdate_GuildInfo(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CReOut_of_Guild_Channel:
				{
					ProcessReceivedMessage_S2CReOut_of_Guild_Channel(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CReOut_of_Guild_ChannelForGuildMember:
				{
					ProcessReceivedMessage_S2CReOut_of_Guild_ChannelForGuildMember(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CWasUpdateDone:
				{
					ProcessReceivedMessage_S2CWasUpdateDone(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CSuccInsertFriendMatch:
				{
					ProcessReceivedMessage_S2CSuccInsertFriendMatch(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CSuccDeleteFriendMatch:
				{
					ProcessReceivedMessage_S2CSuccDeleteFriendMatch(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CKickUser:
				{
					ProcessReceivedMessage_S2CKickUser(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CLogout:
				{
					ProcessReceivedMessage_S2CLogout(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CReFail:
				{
					ProcessReceivedMessage_S2CReFail(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CDonatedWASUpdateDone:
				{
					ProcessReceivedMessage_S2CDonatedWASUpdateDone(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2C_Update_GuildUserIDxInfo:
				{
					ProcessReceivedMessage_S2C_Update_GuildUserIDxInfo(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CRequest_FriendlyBattle:
				{
					ProcessReceivedMessage_S2CRequest_FriendlyBattle(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CResponse_FriendlyBattle:
				{
					ProcessReceivedMessage_S2CResponse_FriendlyBattle(__msg, pa, hostTag, remote);
					break;
				}
				case RmiID_S2CCancel_FriendlyBattle:
				{
					ProcessReceivedMessage_S2CCancel_FriendlyBattle(__msg, pa, hostTag, remote);
					break;
				}
				// This is the only case label outside the contiguous block. Its ID is RmiID_None +
				// 9599, yet it dispatches the same way.
				case RmiID_S2CSystemMsg:
				{
					ProcessReceivedMessage_S2CSystemMsg(__msg, pa, hostTag, remote);
					break;
				}
				// An unknown ID consumes nothing. The ID read above is undone so that the message
				// is unread again before false is returned.
				default:
				{
					__msg.ReadOffset = originalReadOffset;
					return false;
				}
			}

			// This is reached after any known ID. True is returned whether or not the handler
			// delegate reported success.
			return true;
		}

		/// <summary>
		/// Handles RmiID_S2CReEnterCh. Every ProcessReceivedMessage_ method below follows the same
		/// sequence. Build the context. Read the arguments in wire order. Run the post-read check.
		/// Optionally report the call as text. Optionally call BeforeRmiInvocation. Invoke the
		/// delegate and warn if it returns false. Optionally call AfterRmiInvocation with the
		/// elapsed time. The order matters: the arguments must be fully read before the check and
		/// before the handler, and profiling wraps only the handler call.
		/// </summary>
		private void ProcessReceivedMessage_S2CReEnterCh(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			// A new context is built for every call, so a handler may keep or change it without
			// affecting later calls. It carries the sender, whether the message was relayed, the
			// host tag, and the encryption and compression modes of the received message.
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong user_id;
			// The arguments are read in the exact order the sender wrote them: user_id as a ulong,
			// then ch as an int. Swapping these two reads would reinterpret the bytes of one field
			// as the other.
			Nettention.Proud.Marshaler.Read(__msg, out user_id);

			int ch;
			Nettention.Proud.Marshaler.Read(__msg, out ch);


			// core.PostCheckReadMessage runs after the last argument is read, so it sees the read
			// position at the end of this call's payload.
			core.PostCheckReadMessage(__msg, string.Empty);

			// The call is reported as text only while the inherited enableNotifyCallFromStub flag
			// is on. Otherwise no string is built.
			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				// The parameter text is each argument's ToString followed by a comma, including
				// after the last one. For example, user_id 42 and ch 3 give "42,3,".
				__paramText += user_id.ToString() + ",";
				__paramText += ch.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CReEnterCh, string.Empty, __paramText);
			}

			// BeforeRmiInvocation is called only under enableStubProfiling, and before tick0 is
			// taken. As a result, time spent in the before callback is not part of elapsedTime.
			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CReEnterCh;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			// tick0 marks the start of the measured span, which covers the handler call and any
			// not-implemented warning that follows it.
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives the remote ID and the fresh context first, then the arguments
			// in read order.
			bool __retVal = S2CReEnterCh(remote,rmiContext , user_id , ch );

			// A false result, including the one from the default handler, only produces a warning
			// through core. The call is not retried, and ProcessReceivedMessage still returns
			// true.
			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CReEnterCh;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				// elapsedTime is the difference between two millisecond readings. For example,
				// tick0 of 1000 and a later reading of 1012 record 12 ms.
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CBroadCast_Msg. The payload holds four fields: user_id (ulong),
		/// user_Name (string), ch (int) and msg (string).
		/// </summary>
		private void ProcessReceivedMessage_S2CBroadCast_Msg(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong user_id;
			// The strings are interleaved with the numbers on the wire, so the reads must
			// alternate in exactly this order: ulong, string, int, string.
			Nettention.Proud.Marshaler.Read(__msg, out user_id);

			string user_Name;
			Nettention.Proud.Marshaler.Read(__msg, out user_Name);

			int ch;
			Nettention.Proud.Marshaler.Read(__msg, out ch);

			string msg;
			Nettention.Proud.Marshaler.Read(__msg, out msg);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				// Example text for user_id 7, user_Name "abc", ch 2 and msg "hi": "7,abc,2,hi,". A
				// comma inside a string argument is not escaped, so the text cannot be split back
				// into fields reliably.
				__paramText += user_id.ToString() + ",";
				__paramText += user_Name.ToString() + ",";
				__paramText += ch.ToString() + ",";
				__paramText += msg.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CBroadCast_Msg, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CBroadCast_Msg;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler sees the same four values the Marshaler produced, in read order, after
			// the remote ID and context.
			bool __retVal = S2CBroadCast_Msg(remote,rmiContext , user_id , user_Name , ch , msg );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CBroadCast_Msg;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CWhisper_Msg. Its layout is ulong, string, ulong, string, so the third
		/// field is a second user ID rather than the int channel used by the broadcast call.
		/// </summary>
		private void ProcessReceivedMessage_S2CWhisper_Msg(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);

			string user_Name;
			Nettention.Proud.Marshaler.Read(__msg, out user_Name);

			ulong to_user_id;
			// to_user_id is read as a ulong, eight bytes wide on the wire, where the broadcast
			// call reads a four-byte int. Copying the broadcast reader here would misread
			// everything after this field.
			Nettention.Proud.Marshaler.Read(__msg, out to_user_id);

			string msg;
			Nettention.Proud.Marshaler.Read(__msg, out msg);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += user_id.ToString() + ",";
				__paramText += user_Name.ToString() + ",";
				__paramText += to_user_id.ToString() + ",";
				__paramText += msg.ToString() + ",";
				// The notify call carries this call's RmiID, so a listener can tell a whisper from
				// a broadcast even when their text looks similar.
				NotifyCallFromStub(RmiID_S2CWhisper_Msg, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CWhisper_Msg;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// As with every handler, a false result triggers only the not-implemented warning, and
			// the reply to the sender is left to the handler itself.
			bool __retVal = S2CWhisper_Msg(remote,rmiContext , user_id , user_Name , to_user_id , msg );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CWhisper_Msg;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CReMakeGuild. The payload starts with ch (int), followed by Guild_idx
		/// and user_id (both ulong), and ends with a bool, bResult.
		/// </summary>
		private void ProcessReceivedMessage_S2CReMakeGuild(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			int ch;
			Nettention.Proud.Marshaler.Read(__msg, out ch);

			ulong Guild_idx;
			Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);

			ulong user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);

			bool bResult;
			// bResult is the final field, so it is read last. PostCheckReadMessage then checks the
			// read position right after it.
			Nettention.Proud.Marshaler.Read(__msg, out bResult);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += ch.ToString() + ",";
				__paramText += Guild_idx.ToString() + ",";
				__paramText += user_id.ToString() + ",";
				// A bool is written into the text through bool.ToString, so true and false appear
				// as "True" and "False". For example: "1,100,42,True,".
				__paramText += bResult.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CReMakeGuild, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CReMakeGuild;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The argument order passed to the handler is ch, Guild_idx, user_id, bResult,
			// matching the read order above.
			bool __retVal = S2CReMakeGuild(remote,rmiContext , ch , Guild_idx , user_id , bResult );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CReMakeGuild;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CReEnterGuild_Channel. The payload is user_id and Guild_idx (both
		/// ulong), then Guild_name (string).
		/// </summary>
		private void ProcessReceivedMessage_S2CReEnterGuild_Channel(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);

			ulong Guild_idx;
			Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);

			string Guild_name;
			// The guild name is the last field, so any extra bytes after it are left for
			// PostCheckReadMessage to see.
			Nettention.Proud.Marshaler.Read(__msg, out Guild_name);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += user_id.ToString() + ",";
				__paramText += Guild_idx.ToString() + ",";
				__paramText += Guild_name.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CReEnterGuild_Channel, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CReEnterGuild_Channel;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives the ID pair followed by the name, in the same order as the
			// reads.
			bool __retVal = S2CReEnterGuild_Channel(remote,rmiContext , user_id , Guild_idx , Guild_name );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CReEnterGuild_Channel;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CUpdate_GuildInfo. It carries only Guild_idx, a single ulong.
		/// </summary>
		private void ProcessReceivedMessage_S2CUpdate_GuildInfo(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong Guild_idx;
			// With one field, the whole payload after the ID is one ulong read.
			Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				// Example text for Guild_idx 5 is "5,". Single-argument calls still end with a
				// trailing comma.
				__paramText += Guild_idx.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CUpdate_GuildInfo, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CUpdate_GuildInfo;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler gets nothing beyond the remote ID, the context and the guild index.
			bool __retVal = S2CUpdate_GuildInfo(remote,rmiContext , Guild_idx );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CUpdate_GuildInfo;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CReOut_of_Guild_Channel. The payload is Guild_idx (ulong), user_id
		/// (ulong) and user_name (string), with the guild index first, unlike the re-enter call,
		/// which puts user_id first.
		/// </summary>
		private void ProcessReceivedMessage_S2CReOut_of_Guild_Channel(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong Guild_idx;
			// The guild index comes first on the wire here. Reusing the re-enter call's reader
			// order would swap the two IDs without any error, because both are ulong.
			Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);

			ulong user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);

			string user_name;
			Nettention.Proud.Marshaler.Read(__msg, out user_name);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += Guild_idx.ToString() + ",";
				__paramText += user_id.ToString() + ",";
				__paramText += user_name.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CReOut_of_Guild_Channel, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CReOut_of_Guild_Channel;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives Guild_idx before user_id, in the same order as the reads.
			bool __retVal = S2CReOut_of_Guild_Channel(remote,rmiContext , Guild_idx , user_id , user_name );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CReOut_of_Guild_Channel;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CReOut_of_Guild_ChannelForGuildMember. Its body matches the previous
		/// method field for field. Only the RmiID constant and the delegate it invokes differ.
		/// </summary>
		private void ProcessReceivedMessage_S2CReOut_of_Guild_ChannelForGuildMember(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong Guild_idx;
			Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);

			ulong user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);

			string user_name;
			Nettention.Proud.Marshaler.Read(__msg, out user_name);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += Guild_idx.ToString() + ",";
				__paramText += user_id.ToString() + ",";
				__paramText += user_name.ToString() + ",";
				// The reported ID is the ForGuildMember constant, which is the only thing that
				// separates this text from the previous call's.
				NotifyCallFromStub(RmiID_S2CReOut_of_Guild_ChannelForGuildMember, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CReOut_of_Guild_ChannelForGuildMember;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// This invokes the separate ForGuildMember delegate. Assigning only the
			// S2CReOut_of_Guild_Channel handler leaves this call on its default, which warns.
			bool __retVal = S2CReOut_of_Guild_ChannelForGuildMember(remote,rmiContext , Guild_idx , user_id , user_name );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CReOut_of_Guild_ChannelForGuildMember;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CWasUpdateDone. The payload is two ulongs, Guild_idx and then info_idx.
		/// </summary>
		private void ProcessReceivedMessage_S2CWasUpdateDone(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong Guild_idx;
			Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);

			ulong info_idx;
			// Both fields are ulong, so a sender that swaps them would go unnoticed here. Only
			// their order tells them apart.
			Nettention.Proud.Marshaler.Read(__msg, out info_idx);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += Guild_idx.ToString() + ",";
				__paramText += info_idx.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CWasUpdateDone, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CWasUpdateDone;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives the two indices in read order: guild first, then info.
			bool __retVal = S2CWasUpdateDone(remote,rmiContext , Guild_idx , info_idx );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CWasUpdateDone;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CSuccInsertFriendMatch. The payload is Guild_idx (ulong), sUserName
		/// (string) and match_idx (ulong).
		/// </summary>
		private void ProcessReceivedMessage_S2CSuccInsertFriendMatch(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong Guild_idx;
			Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);

			string sUserName;
			// The string sits between two ulongs, so its length on the wire decides where
			// match_idx starts.
			Nettention.Proud.Marshaler.Read(__msg, out sUserName);

			ulong match_idx;
			Nettention.Proud.Marshaler.Read(__msg, out match_idx);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += Guild_idx.ToString() + ",";
				__paramText += sUserName.ToString() + ",";
				// Example text for Guild_idx 3, sUserName "abc" and match_idx 900 is "3,abc,900,".
				__paramText += match_idx.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CSuccInsertFriendMatch, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CSuccInsertFriendMatch;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __retVal = S2CSuccInsertFriendMatch(remote,rmiContext , Guild_idx , sUserName , match_idx );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CSuccInsertFriendMatch;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CSuccDeleteFriendMatch. It has the same three-field layout as the insert
		/// call, but its own ID and delegate.
		/// </summary>
		private void ProcessReceivedMessage_S2CSuccDeleteFriendMatch(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong Guild_idx;
			Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);

			string sUserName;
			Nettention.Proud.Marshaler.Read(__msg, out sUserName);

			ulong match_idx;
			// match_idx is the last field. Its read ends the payload before the post-read check.
			Nettention.Proud.Marshaler.Read(__msg, out match_idx);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += Guild_idx.ToString() + ",";
				__paramText += sUserName.ToString() + ",";
				__paramText += match_idx.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CSuccDeleteFriendMatch, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CSuccDeleteFriendMatch;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// This invokes the delete delegate, which is separate from the insert delegate even
			// though the arguments are identical.
			bool __retVal = S2CSuccDeleteFriendMatch(remote,rmiContext , Guild_idx , sUserName , match_idx );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CSuccDeleteFriendMatch;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CKickUser. The payload is two ulongs: Guild_idx, then user_id.
		/// </summary>
		private void ProcessReceivedMessage_S2CKickUser(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong Guild_idx;
			Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);

			ulong user_id;
			// After these two reads the payload is complete. No name string travels with this
			// call.
			Nettention.Proud.Marshaler.Read(__msg, out user_id);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += Guild_idx.ToString() + ",";
				__paramText += user_id.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CKickUser, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CKickUser;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives the guild index and the user ID, and its bool result affects
			// only the warning below.
			bool __retVal = S2CKickUser(remote,rmiContext , Guild_idx , user_id );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CKickUser;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CLogout. Its layout is identical to the kick call, two ulongs with
		/// Guild_idx first. Only the RmiID decides which of the two handlers runs.
		/// </summary>
		private void ProcessReceivedMessage_S2CLogout(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong Guild_idx;
			Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);

			ulong user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += Guild_idx.ToString() + ",";
				__paramText += user_id.ToString() + ",";
				// The reported ID is the logout constant, so a listener can separate logout text
				// from kick text such as "4,42,".
				NotifyCallFromStub(RmiID_S2CLogout, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CLogout;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The logout delegate is invoked independently of the kick delegate. Each must be
			// assigned on its own.
			bool __retVal = S2CLogout(remote,rmiContext , Guild_idx , user_id );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CLogout;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CReFail. The payload is a single int, code.
		/// </summary>
		private void ProcessReceivedMessage_S2CReFail(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			int code;
			// code is read as an int, four bytes, unlike the ulong fields used by most other
			// calls.
			Nettention.Proud.Marshaler.Read(__msg, out code);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				// Example text for code -1 is "-1,". The int's sign is kept by ToString.
				__paramText += code.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CReFail, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CReFail;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives the code exactly as read. This stub does not interpret or
			// range-check it.
			bool __retVal = S2CReFail(remote,rmiContext , code );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CReFail;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CDonatedWASUpdateDone. The payload has five fields: info_idx and
		/// receive_user_idx (ulong), ngunMasterID and ncount (int), and Send_user_name (string).
		/// </summary>
		private void ProcessReceivedMessage_S2CDonatedWASUpdateDone(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong info_idx;
			Nettention.Proud.Marshaler.Read(__msg, out info_idx);

			ulong receive_user_idx;
			Nettention.Proud.Marshaler.Read(__msg, out receive_user_idx);

			int ngunMasterID;
			// The two ints come after both ulongs and before the string. Any change to this order
			// must match the sender's writes.
			Nettention.Proud.Marshaler.Read(__msg, out ngunMasterID);

			int ncount;
			Nettention.Proud.Marshaler.Read(__msg, out ncount);

			string Send_user_name;
			Nettention.Proud.Marshaler.Read(__msg, out Send_user_name);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += info_idx.ToString() + ",";
				__paramText += receive_user_idx.ToString() + ",";
				__paramText += ngunMasterID.ToString() + ",";
				__paramText += ncount.ToString() + ",";
				// The sender name is appended last. For example, 1, 2, 30, 5 and "abc" give
				// "1,2,30,5,abc,".
				__paramText += Send_user_name.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CDonatedWASUpdateDone, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CDonatedWASUpdateDone;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// All five values are passed through in read order. ncount is handed over as read,
			// with no check of its range here.
			bool __retVal = S2CDonatedWASUpdateDone(remote,rmiContext , info_idx , receive_user_idx , ngunMasterID , ncount , Send_user_name );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CDonatedWASUpdateDone;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2C_Update_GuildUserIDxInfo. Its single argument is a list of ulong
		/// values.
		/// </summary>
		private void ProcessReceivedMessage_S2C_Update_GuildUserIDxInfo(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			System.Collections.Generic.List<ulong> UserIDxArray;
			// Unlike every other read in this class, the list is read by
			// MafiaPacket.MafiaMarshaler. How many elements it reads, and from where, is decided
			// inside that method.
			MafiaPacket.MafiaMarshaler.Read(__msg, out UserIDxArray);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				// The list is added to the text through its own ToString.
				// System.Collections.Generic.List<T> does not override ToString, so this gives the
				// list's type name and not its elements.
				__paramText += UserIDxArray.ToString() + ",";
				NotifyCallFromStub(RmiID_S2C_Update_GuildUserIDxInfo, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2C_Update_GuildUserIDxInfo;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives the list object that the marshaler returned.
			bool __retVal = S2C_Update_GuildUserIDxInfo(remote,rmiContext , UserIDxArray );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2C_Update_GuildUserIDxInfo;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CRequest_FriendlyBattle, the widest payload, with ten fields. In order:
		/// from_user_id (ulong), from_name (string), from_Lv and from_fame (int), to_user_id
		/// (ulong), mapid and game_type (int), match_idx (ulong), from_sfamilyName (string) and
		/// from_nfamilyidx (int).
		/// </summary>
		private void ProcessReceivedMessage_S2CRequest_FriendlyBattle(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong from_user_id;
			// The ten reads run strictly in sequence on the same message. Each one starts where
			// the previous one ended, so a single wrong type early on shifts every later field.
			Nettention.Proud.Marshaler.Read(__msg, out from_user_id);

			string from_name;
			Nettention.Proud.Marshaler.Read(__msg, out from_name);

			int from_Lv;
			Nettention.Proud.Marshaler.Read(__msg, out from_Lv);

			int from_fame;
			Nettention.Proud.Marshaler.Read(__msg, out from_fame);

			ulong to_user_id;
			Nettention.Proud.Marshaler.Read(__msg, out to_user_id);

			int mapid;
			Nettention.Proud.Marshaler.Read(__msg, out mapid);

			int game_type;
			Nettention.Proud.Marshaler.Read(__msg, out game_type);

			ulong match_idx;
			Nettention.Proud.Marshaler.Read(__msg, out match_idx);

			string from_sfamilyName;
			// The second string comes near the end, so its length decides where the final int,
			// from_nfamilyidx, is read.
			Nettention.Proud.Marshaler.Read(__msg, out from_sfamilyName);

			int from_nfamilyidx;
			Nettention.Proud.Marshaler.Read(__msg, out from_nfamilyidx);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				// The text lists all ten values in read order, each followed by a comma. For
				// example, "1,abc,10,200,2,3,1,77,xyz,4,".
				__paramText += from_user_id.ToString() + ",";
				__paramText += from_name.ToString() + ",";
				__paramText += from_Lv.ToString() + ",";
				__paramText += from_fame.ToString() + ",";
				__paramText += to_user_id.ToString() + ",";
				__paramText += mapid.ToString() + ",";
				__paramText += game_type.ToString() + ",";
				__paramText += match_idx.ToString() + ",";
				__paramText += from_sfamilyName.ToString() + ",";
				__paramText += from_nfamilyidx.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CRequest_FriendlyBattle, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CRequest_FriendlyBattle;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives all ten arguments in read order, after the remote ID and
			// context.
			bool __retVal = S2CRequest_FriendlyBattle(remote,rmiContext , from_user_id , from_name , from_Lv , from_fame , to_user_id , mapid , game_type , match_idx , from_sfamilyName , from_nfamilyidx );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CRequest_FriendlyBattle;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CResponse_FriendlyBattle. The payload is reason (int), then match_idx
		/// (ulong).
		/// </summary>
		private void ProcessReceivedMessage_S2CResponse_FriendlyBattle(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			int reason;
			// The int reason comes first here, before the ulong. The request call does the
			// opposite with its ulong fields.
			Nettention.Proud.Marshaler.Read(__msg, out reason);

			ulong match_idx;
			Nettention.Proud.Marshaler.Read(__msg, out match_idx);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += reason.ToString() + ",";
				__paramText += match_idx.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CResponse_FriendlyBattle, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CResponse_FriendlyBattle;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives reason and match_idx. This stub does not check that match_idx
			// refers to an earlier request.
			bool __retVal = S2CResponse_FriendlyBattle(remote,rmiContext , reason , match_idx );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CResponse_FriendlyBattle;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CCancel_FriendlyBattle. The payload is two ulongs, from_user_id and then
		/// to_user_id.
		/// </summary>
		private void ProcessReceivedMessage_S2CCancel_FriendlyBattle(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			ulong from_user_id;
			Nettention.Proud.Marshaler.Read(__msg, out from_user_id);

			ulong to_user_id;
			// The two IDs are the same type, so their order on the wire is the only thing that
			// separates sender from target.
			Nettention.Proud.Marshaler.Read(__msg, out to_user_id);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += from_user_id.ToString() + ",";
				__paramText += to_user_id.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CCancel_FriendlyBattle, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CCancel_FriendlyBattle;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives from_user_id before to_user_id, as read.
			bool __retVal = S2CCancel_FriendlyBattle(remote,rmiContext , from_user_id , to_user_id );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CCancel_FriendlyBattle;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/// <summary>
		/// Handles RmiID_S2CSystemMsg. The payload is nSystemIdx (int), then msg (string).
		/// </summary>
		private void ProcessReceivedMessage_S2CSystemMsg(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
			rmiContext.sentFrom = pa.RemoteHostID;
			rmiContext.relayed = pa.IsRelayed;
			rmiContext.hostTag = hostTag;
			rmiContext.encryptMode = pa.EncryptMode;
			rmiContext.compressMode = pa.CompressMode;

			// parameter retrieval

			int nSystemIdx;
			Nettention.Proud.Marshaler.Read(__msg, out nSystemIdx);

			string msg;
			// The message string is the last field, so it completes the payload before the
			// post-read check.
			Nettention.Proud.Marshaler.Read(__msg, out msg);


			core.PostCheckReadMessage(__msg, string.Empty);

			if(enableNotifyCallFromStub)
			{
				string __paramText = string.Empty;
				__paramText += nSystemIdx.ToString() + ",";
				// Example text for nSystemIdx 2 and msg "hi" is "2,hi,".
				__paramText += msg.ToString() + ",";
				NotifyCallFromStub(RmiID_S2CSystemMsg, string.Empty, __paramText);
			}

			if(enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeSummary = new Nettention.Proud.BeforeRmiSummary();
				beforeSummary.rmiID = RmiID_S2CSystemMsg;
				beforeSummary.rmiName = string.Empty;
				beforeSummary.hostID = remote;
				beforeSummary.hostTag = hostTag;
				BeforeRmiInvocation(beforeSummary);
			}
			long tick0 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives the index and the text exactly as read. This stub does no
			// lookup or formatting of its own.
			bool __retVal = S2CSystemMsg(remote,rmiContext , nSystemIdx , msg );

			if(false == __retVal)
				core.ShowNotImplementedRmiWarning(string.Empty);
			if(enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterSummary = new Nettention.Proud.AfterRmiSummary();
				afterSummary.rmiID = RmiID_S2CSystemMsg;
				afterSummary.rmiName = string.Empty;
				afterSummary.hostID = remote;
				afterSummary.hostTag = hostTag;
				afterSummary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - tick0;
				AfterRmiInvocation(afterSummary);
			}
		}
		/** Returns the list of RMI ID that is implemented by this class. This function is for internal code generation usage. Ignore this. */
		public override Nettention.Proud.RmiID[] GetRmiIDList { get { return Common.RmiIDList;}}

	}
}
