namespace C2S
{
	/// <summary>
	/// The chat and guild IDs run without gaps from 9001 to 9018, plus 9099 for the tool system
	/// message. A new ID must not reuse any of these values or the 4001 to 4005 range.
	/// </summary>
	public class Common
	{
		/// <summary>
		/// Each value must match the ID the server side uses for the same call. Changing one here
		/// alone makes that call unrecognised on one end.
		/// </summary>
		public const Nettention.Proud.RmiID C2SDupli_Login = (Nettention.Proud.RmiID)9001; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SEnterCh = (Nettention.Proud.RmiID)9002; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SSend_Msg = (Nettention.Proud.RmiID)9003; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SSend_WhisperMsg = (Nettention.Proud.RmiID)9004; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SMakeGuild = (Nettention.Proud.RmiID)9005; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SEnterGuild_Channel = (Nettention.Proud.RmiID)9006; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SUpdate_GuildInfo = (Nettention.Proud.RmiID)9007; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SOut_of_Guild_Channel = (Nettention.Proud.RmiID)9008; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SWasUpdateDone = (Nettention.Proud.RmiID)9009; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SMakeFriendMatch = (Nettention.Proud.RmiID)9010; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SSuccInsertFriendMatch = (Nettention.Proud.RmiID)9011; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SSuccDeleteFriendMatch = (Nettention.Proud.RmiID)9012; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SKickUser = (Nettention.Proud.RmiID)9013; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SDonatedWASUpdateDone = (Nettention.Proud.RmiID)9014; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SRequest_FriendlyBattle = (Nettention.Proud.RmiID)9015; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SResponse_FriendlyBattle = (Nettention.Proud.RmiID)9016; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SCancel_FriendlyBattle = (Nettention.Proud.RmiID)9017; // RMI ID. You can assign it explicitly if you want. 
		public const Nettention.Proud.RmiID C2SCuckoo = (Nettention.Proud.RmiID)9018; // RMI ID. You can assign it explicitly if you want. 
		/// <summary>
		/// 9099 sits apart from the 9001 to 9018 run, so adding 9019 and up does not collide with
		/// it.
		/// </summary>
		public const Nettention.Proud.RmiID ToolC2S_SystemMsg = (Nettention.Proud.RmiID)9099; // RMI ID. You can assign it explicitly if you want. 

		/// <summary>
		/// This array is what a stub reports as its handled IDs. A constant added above must also
		/// be listed here, or it is left out of that report.
		/// </summary>
		public static Nettention.Proud.RmiID[] RmiIDList = 
		{
			C2SDupli_Login, // C2S::Dupli_Login
			C2SEnterCh, // C2S::EnterCh
			C2SSend_Msg, // C2S::Send_Msg
			C2SSend_WhisperMsg, // C2S::Send_WhisperMsg
			C2SMakeGuild, // C2S::MakeGuild
			C2SEnterGuild_Channel, // C2S::EnterGuild_Channel
			C2SUpdate_GuildInfo, // C2S::Update_GuildInfo
			C2SOut_of_Guild_Channel, // C2S::Out_of_Guild_Channel
			C2SWasUpdateDone, // C2S::WasUpdateDone
			C2SMakeFriendMatch, // C2S::MakeFriendMatch
			C2SSuccInsertFriendMatch, // C2S::SuccInsertFriendMatch
			C2SSuccDeleteFriendMatch, // C2S::SuccDeleteFriendMatch
			C2SKickUser, // C2S::KickUser
			C2SDonatedWASUpdateDone, // C2S::DonatedWASUpdateDone
			C2SRequest_FriendlyBattle, // C2S::Request_FriendlyBattle
			C2SResponse_FriendlyBattle, // C2S::Response_FriendlyBattle
			C2SCancel_FriendlyBattle, // C2S::Cancel_FriendlyBattle
			C2SCuckoo, // C2S::Cuckoo
			ToolC2S_SystemMsg, // ToolC2S::SystemMsg
		};
	}
}
