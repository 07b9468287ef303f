using Nettention.Proud;

namespace C2S
{
	/**
	 @brief Client-to-server RMI proxy.
	*/
	public class Proxy : Nettention.Proud.RmiProxy
	{
		public const string RmiName_C2SDupli_Login = "";
		public const string RmiName_C2SEnterCh = "";
		public const string RmiName_C2SSend_Msg = "";
		public const string RmiName_C2SSend_WhisperMsg = "";
		public const string RmiName_C2SMakeGuild = "";
		public const string RmiName_C2SEnterGuild_Channel = "";
		public const string RmiName_C2SUpdate_GuildInfo = "";
		public const string RmiName_C2SOut_of_Guild_Channel = "";
		public const string RmiName_C2SWasUpdateDone = "";
		public const string RmiName_C2SMakeFriendMatch = "";
		public const string RmiName_C2SSuccInsertFriendMatch = "";
		public const string RmiName_C2SSuccDeleteFriendMatch = "";
		public const string RmiName_C2SKickUser = "";
		public const string RmiName_C2SDonatedWASUpdateDone = "";
		public const string RmiName_C2SRequest_FriendlyBattle = "";
		public const string RmiName_C2SResponse_FriendlyBattle = "";
		public const string RmiName_C2SCancel_FriendlyBattle = "";
		public const string RmiName_C2SCuckoo = "";
		public const string RmiName_ToolC2S_SystemMsg = "";
		public const string RmiName_First = "";
		public Proxy()
		{
		}

		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SDupli_Login(HostID remote, RmiContext rmiContext , ulong user_id)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			// Each call is tagged on the wire by this numeric ID, not by its name. The receiving
			// stub dispatches on the same number, so changing it here without the same change on
			// the receiving side would send the payload to a different handler or to none.
			RmiID _rmiID = Common.C2SDupli_Login;
			// The ID must be written before any argument, because the receiver reads the ID first
			// to choose how to parse the remaining bytes.
			__msg.Write(_rmiID);
			// The arguments are written in parameter order with no field tags. The receiver must
			// read them back in exactly this order and with these types.
			Marshaler.Write(__msg , user_id);
			// The single-host overload wraps the target in a one-element array so both overloads
			// share the same send path.
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			// The empty string passed here is the name slot of the send call; the numeric ID is
			// passed alongside it. The return value is whatever RmiSend reports and is passed
			// straight to the caller unchanged.
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SDupli_Login(HostID[] remotes , RmiContext rmiContext , ulong user_id)
		{
			Message __msg = new Message();
			// This overload builds its own message instead of calling the single-host one, so any
			// change to the field layout has to be made in both places.
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SDupli_Login;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , user_id);
			// The array is passed as given; no check is made here for an empty or null array.
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SEnterCh(HostID remote, RmiContext rmiContext , string sPlatform, string sCountry, int ch, ulong user_id, string user_name)
		{
			Message __msg = new Message();
			// The packet mode is read from the core on every call, so a mode change on the core
			// applies to the next message built.
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SEnterCh;
			__msg.Write(_rmiID);
			// Strings go onto the wire in the marshaler's string format. A receiver reading a
			// fixed-width field at this position would fall out of step for every field after it.
			Marshaler.Write(__msg , sPlatform);
			Marshaler.Write(__msg , sCountry);
			// The channel is an int while user_id is a ulong. Swapping their order or types
			// changes the byte layout, and the receiver would then read wrong values without any
			// error.
			Marshaler.Write(__msg , ch);
			Marshaler.Write(__msg , user_id);
			Marshaler.Write(__msg , user_name);
			// The message is fully built before the target array is made, so the order of these
			// two steps does not affect what is sent.
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SEnterCh(HostID[] remotes , RmiContext rmiContext , string sPlatform, string sCountry, int ch, ulong user_id, string user_name)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SEnterCh;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , sPlatform);
			Marshaler.Write(__msg , sCountry);
			// This must stay in the same field order as the single-host overload above. Both
			// overloads send ID 9002 and share one receiving handler.
			Marshaler.Write(__msg , ch);
			Marshaler.Write(__msg , user_id);
			Marshaler.Write(__msg , user_name);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SSend_Msg(HostID remote, RmiContext rmiContext , ulong user_id, string user_Name, int ch, string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SSend_Msg;
			__msg.Write(_rmiID);
			// The field order here differs from C2SEnterCh: user_id comes first, then the name,
			// then the channel. Each call has its own layout, so a layout cannot be copied from
			// one call to another.
			Marshaler.Write(__msg , user_id);
			Marshaler.Write(__msg , user_Name);
			Marshaler.Write(__msg , ch);
			Marshaler.Write(__msg , msg);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SSend_Msg(HostID[] remotes , RmiContext rmiContext , ulong user_id, string user_Name, int ch, string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SSend_Msg;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , user_id);
			Marshaler.Write(__msg , user_Name);
			Marshaler.Write(__msg , ch);
			Marshaler.Write(__msg , msg);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SSend_WhisperMsg(HostID remote, RmiContext rmiContext , ulong user_id, string user_Name, ulong to_user_id, string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SSend_WhisperMsg;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , user_id);
			Marshaler.Write(__msg , user_Name);
			// The recipient's ID travels inside the payload. The HostID argument only picks which
			// host gets the packet, not which user the whisper is for.
			Marshaler.Write(__msg , to_user_id);
			Marshaler.Write(__msg , msg);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SSend_WhisperMsg(HostID[] remotes , RmiContext rmiContext , ulong user_id, string user_Name, ulong to_user_id, string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SSend_WhisperMsg;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , user_id);
			Marshaler.Write(__msg , user_Name);
			Marshaler.Write(__msg , to_user_id);
			Marshaler.Write(__msg , msg);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SMakeGuild(HostID remote, RmiContext rmiContext , ulong Guild_idx, string Guild_Name, ulong user_id, string user_name)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SMakeGuild;
			__msg.Write(_rmiID);
			// The guild index is written first here and in the other guild calls that follow. The
			// receiver depends on that position when it parses the payload.
			Marshaler.Write(__msg , Guild_idx);
			Marshaler.Write(__msg , Guild_Name);
			Marshaler.Write(__msg , user_id);
			Marshaler.Write(__msg , user_name);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SMakeGuild(HostID[] remotes , RmiContext rmiContext , ulong Guild_idx, string Guild_Name, ulong user_id, string user_name)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SMakeGuild;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , Guild_idx);
			Marshaler.Write(__msg , Guild_Name);
			Marshaler.Write(__msg , user_id);
			Marshaler.Write(__msg , user_name);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SEnterGuild_Channel(HostID remote, RmiContext rmiContext , ulong Guild_idx, ulong user_id, string user_name, bool bNewUser)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SEnterGuild_Channel;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , Guild_idx);
			Marshaler.Write(__msg , user_id);
			Marshaler.Write(__msg , user_name);
			// A bool is written as the last field. Adding a field after it means changing the
			// receiver's read sequence as well.
			Marshaler.Write(__msg , bNewUser);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SEnterGuild_Channel(HostID[] remotes , RmiContext rmiContext , ulong Guild_idx, ulong user_id, string user_name, bool bNewUser)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SEnterGuild_Channel;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , Guild_idx);
			Marshaler.Write(__msg , user_id);
			Marshaler.Write(__msg , user_name);
			Marshaler.Write(__msg , bNewUser);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SUpdate_GuildInfo(HostID remote, RmiContext rmiContext , ulong Guild_idx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SUpdate_GuildInfo;
			__msg.Write(_rmiID);
			// This payload carries only the guild index.
			Marshaler.Write(__msg , Guild_idx);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SUpdate_GuildInfo(HostID[] remotes , RmiContext rmiContext , ulong Guild_idx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SUpdate_GuildInfo;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , Guild_idx);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SOut_of_Guild_Channel(HostID remote, RmiContext rmiContext , ulong Guild_idx, ulong user_id, string user_name)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SOut_of_Guild_Channel;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , Guild_idx);
			Marshaler.Write(__msg , user_id);
			Marshaler.Write(__msg , user_name);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SOut_of_Guild_Channel(HostID[] remotes , RmiContext rmiContext , ulong Guild_idx, ulong user_id, string user_name)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SOut_of_Guild_Channel;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , Guild_idx);
			Marshaler.Write(__msg , user_id);
			Marshaler.Write(__msg , user_name);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SWasUpdateDone(HostID remote, RmiContext rmiContext , ulong Guild_idx, ulong info_idx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SWasUpdateDone;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , Guild_idx);
			// Both indexes are ulong. Passing them in the wrong order still compiles, but the
			// receiver would see the values swapped.
			Marshaler.Write(__msg , info_idx);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SWasUpdateDone(HostID[] remotes , RmiContext rmiContext , ulong Guild_idx, ulong info_idx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SWasUpdateDone;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , Guild_idx);
			Marshaler.Write(__msg , info_idx);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SMakeFriendMatch(HostID remote, RmiContext rmiContext , ulong match_idx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SMakeFriendMatch;
			__msg.Write(_rmiID);
			// The friendly-match calls from here through 9012 each carry one ulong match index.
			// They differ only by their RMI ID, so that ID alone tells them apart.
			Marshaler.Write(__msg , match_idx);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SMakeFriendMatch(HostID[] remotes , RmiContext rmiContext , ulong match_idx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SMakeFriendMatch;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , match_idx);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SSuccInsertFriendMatch(HostID remote, RmiContext rmiContext , ulong match_idx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			// This shares its payload layout with 9010 and 9012. A wrong ID here would make the
			// receiver treat an insert as a create or a delete.
			RmiID _rmiID = Common.C2SSuccInsertFriendMatch;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , match_idx);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SSuccInsertFriendMatch(HostID[] remotes , RmiContext rmiContext , ulong match_idx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SSuccInsertFriendMatch;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , match_idx);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SSuccDeleteFriendMatch(HostID remote, RmiContext rmiContext , ulong match_idx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SSuccDeleteFriendMatch;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , match_idx);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SSuccDeleteFriendMatch(HostID[] remotes , RmiContext rmiContext , ulong match_idx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SSuccDeleteFriendMatch;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , match_idx);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SKickUser(HostID remote, RmiContext rmiContext , ulong Guild_idx, ulong user_id)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SKickUser;
			__msg.Write(_rmiID);
			// The guild comes before the user. In C2SDupli_Login, by contrast, the user ID is the
			// only field.
			Marshaler.Write(__msg , Guild_idx);
			Marshaler.Write(__msg , user_id);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SKickUser(HostID[] remotes , RmiContext rmiContext , ulong Guild_idx, ulong user_id)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SKickUser;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , Guild_idx);
			Marshaler.Write(__msg , user_id);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SDonatedWASUpdateDone(HostID remote, RmiContext rmiContext , ulong Guild_idx, ulong info_idx, ulong receive_user_idx, int ngunMasterID, int ncount, string Send_user_name)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SDonatedWASUpdateDone;
			__msg.Write(_rmiID);
			// There are three ulong values followed by two ints and a string, six fields in total.
			// A change in count, type or order must be matched by the receiver, or everything read
			// after the change will be shifted.
			Marshaler.Write(__msg , Guild_idx);
			Marshaler.Write(__msg , info_idx);
			Marshaler.Write(__msg , receive_user_idx);
			// The two ints are written as fixed-size values, so a swap between them is invisible
			// to the type system.
			Marshaler.Write(__msg , ngunMasterID);
			Marshaler.Write(__msg , ncount);
			Marshaler.Write(__msg , Send_user_name);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SDonatedWASUpdateDone(HostID[] remotes , RmiContext rmiContext , ulong Guild_idx, ulong info_idx, ulong receive_user_idx, int ngunMasterID, int ncount, string Send_user_name)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SDonatedWASUpdateDone;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , Guild_idx);
			Marshaler.Write(__msg , info_idx);
			Marshaler.Write(__msg , receive_user_idx);
			Marshaler.Write(__msg , ngunMasterID);
			Marshaler.Write(__msg , ncount);
			Marshaler.Write(__msg , Send_user_name);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SRequest_FriendlyBattle(HostID remote, RmiContext rmiContext , ulong from_user_id, string from_name, int from_Lv, int from_fame, ulong to_user_id, int mapid, int game_type, string from_sfamilyName, int from_nfamilyidx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SRequest_FriendlyBattle;
			__msg.Write(_rmiID);
			// This call sends the most fields in the class, nine in total. It mixes ulong, string
			// and int, so the order given here is the contract with the receiver.
			Marshaler.Write(__msg , from_user_id);
			Marshaler.Write(__msg , from_name);
			Marshaler.Write(__msg , from_Lv);
			Marshaler.Write(__msg , from_fame);
			// The target user's ID sits in the middle of the payload, between the sender's fame
			// and the map ID.
			Marshaler.Write(__msg , to_user_id);
			Marshaler.Write(__msg , mapid);
			Marshaler.Write(__msg , game_type);
			Marshaler.Write(__msg , from_sfamilyName);
			Marshaler.Write(__msg , from_nfamilyidx);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SRequest_FriendlyBattle(HostID[] remotes , RmiContext rmiContext , ulong from_user_id, string from_name, int from_Lv, int from_fame, ulong to_user_id, int mapid, int game_type, string from_sfamilyName, int from_nfamilyidx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SRequest_FriendlyBattle;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , from_user_id);
			Marshaler.Write(__msg , from_name);
			Marshaler.Write(__msg , from_Lv);
			Marshaler.Write(__msg , from_fame);
			Marshaler.Write(__msg , to_user_id);
			Marshaler.Write(__msg , mapid);
			Marshaler.Write(__msg , game_type);
			Marshaler.Write(__msg , from_sfamilyName);
			Marshaler.Write(__msg , from_nfamilyidx);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SResponse_FriendlyBattle(HostID remote, RmiContext rmiContext , ulong from_user_id, int reason, ulong match_idx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SResponse_FriendlyBattle;
			__msg.Write(_rmiID);
			// reason is written as a plain int. Any meaning the receiver gives to specific values
			// is set outside this method.
			Marshaler.Write(__msg , from_user_id);
			Marshaler.Write(__msg , reason);
			Marshaler.Write(__msg , match_idx);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SResponse_FriendlyBattle(HostID[] remotes , RmiContext rmiContext , ulong from_user_id, int reason, ulong match_idx)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SResponse_FriendlyBattle;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , from_user_id);
			Marshaler.Write(__msg , reason);
			Marshaler.Write(__msg , match_idx);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SCancel_FriendlyBattle(HostID remote, RmiContext rmiContext , ulong from_user_id, ulong to_user_id)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SCancel_FriendlyBattle;
			__msg.Write(_rmiID);
			// Sender first, then target. This matches the order used in C2SRequest_FriendlyBattle.
			Marshaler.Write(__msg , from_user_id);
			Marshaler.Write(__msg , to_user_id);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SCancel_FriendlyBattle(HostID[] remotes , RmiContext rmiContext , ulong from_user_id, ulong to_user_id)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SCancel_FriendlyBattle;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , from_user_id);
			Marshaler.Write(__msg , to_user_id);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool C2SCuckoo(HostID remote, RmiContext rmiContext , int nSystemIdx, string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			// IDs 9001 to 9018 are consecutive; the tool call below uses 9099. The receiving side
			// must list the same numbers.
			RmiID _rmiID = Common.C2SCuckoo;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , nSystemIdx);
			Marshaler.Write(__msg , msg);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool C2SCuckoo(HostID[] remotes , RmiContext rmiContext , int nSystemIdx, string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.C2SCuckoo;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , nSystemIdx);
			Marshaler.Write(__msg , msg);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}


		/**
		 @brief Sends a RMI call to remote.
		*/
		public bool ToolC2S_SystemMsg(HostID remote, RmiContext rmiContext , string sPlatform, string sCountry, int nSystemIdx, string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			// This ID is outside the consecutive run above. It still has to appear in the list
			// returned by GetRmiIDList for this proxy to be registered for it.
			RmiID _rmiID = Common.ToolC2S_SystemMsg;
			__msg.Write(_rmiID);
			// The platform and country strings come first here, the same order as in C2SEnterCh.
			Marshaler.Write(__msg , sPlatform);
			Marshaler.Write(__msg , sCountry);
			Marshaler.Write(__msg , nSystemIdx);
			Marshaler.Write(__msg , msg);
			HostID[] __remotes = new HostID[1]; __remotes[0] = remote;
			return RmiSend(__remotes , rmiContext , __msg , string.Empty , _rmiID);
		}

		/**
		 @brief Sends a RMI call to remotes.
		 @param remotes The list of destination to receive RMI.
		*/
		public bool ToolC2S_SystemMsg(HostID[] remotes , RmiContext rmiContext , string sPlatform, string sCountry, int nSystemIdx, string msg)
		{
			Message __msg = new Message();
			__msg.SimplePacketMode = this.core.IsSimplePacketMode();
			RmiID _rmiID = Common.ToolC2S_SystemMsg;
			__msg.Write(_rmiID);
			Marshaler.Write(__msg , sPlatform);
			Marshaler.Write(__msg , sCountry);
			Marshaler.Write(__msg , nSystemIdx);
			Marshaler.Write(__msg , msg);
			return RmiSend(remotes , rmiContext , __msg , string.Empty , _rmiID);
		}




		/// <summary>
		/// The core uses this list to tell which RMI IDs belong to this proxy. Every ID written in
		/// the methods above is expected to be in it.
		/// </summary>
		public override RmiID[] GetRmiIDList()
		{
			// The list is shared through Common rather than built here, so proxy and stub can
			// refer to one set of IDs.
			return Common.RmiIDList;
		}

	} // Proxy

} // namespace C2S
