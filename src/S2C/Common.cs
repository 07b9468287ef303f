/*
 * Defines the numeric remote-method identifiers for server-to-client messages as constants of
 * Nettention.Proud.RmiID, and gathers them into one static array. Each constant is an integer cast
 * to RmiID: twenty values, 9501 through 9519 in sequence, then 9599. Code can use a single
 * constant by name, or walk RmiIDList to handle the whole set.
 */
namespace S2C
{
	public class Common
	{
		/// <summary>
		/// The IDs run one apart from 9501 to 9519 in declaration order, so each constant's number
		/// is 9500 plus its position; the first is 9501 and the nineteenth is 9519.
		/// </summary>
		public const Nettention.Proud.RmiID S2CReEnterCh =  (Nettention.Proud.RmiID)9501;
		public const Nettention.Proud.RmiID S2CBroadCast_Msg =  (Nettention.Proud.RmiID)9502;
		public const Nettention.Proud.RmiID S2CWhisper_Msg =  (Nettention.Proud.RmiID)9503;
		public const Nettention.Proud.RmiID S2CReMakeGuild =  (Nettention.Proud.RmiID)9504;
		public const Nettention.Proud.RmiID S2CReEnterGuild_Channel =  (Nettention.Proud.RmiID)9505;
		public const Nettention.Proud.RmiID S2CUpdate_GuildInfo =  (Nettention.Proud.RmiID)9506;
		public const Nettention.Proud.RmiID S2CReOut_of_Guild_Channel =  (Nettention.Proud.RmiID)9507;
		public const Nettention.Proud.RmiID S2CReOut_of_Guild_ChannelForGuildMember =  (Nettention.Proud.RmiID)9508;
		public const Nettention.Proud.RmiID S2CWasUpdateDone =  (Nettention.Proud.RmiID)9509;
		public const Nettention.Proud.RmiID S2CSuccInsertFriendMatch =  (Nettention.Proud.RmiID)9510;
		public const Nettention.Proud.RmiID S2CSuccDeleteFriendMatch =  (Nettention.Proud.RmiID)9511;
		public const Nettention.Proud.RmiID S2CKickUser =  (Nettention.Proud.RmiID)9512;
		public const Nettention.Proud.RmiID S2CLogout =  (Nettention.Proud.RmiID)9513;
		public const Nettention.Proud.RmiID S2CReFail =  (Nettention.Proud.RmiID)9514;
		public const Nettention.Proud.RmiID S2CDonatedWASUpdateDone =  (Nettention.Proud.RmiID)9515;
		public const Nettention.Proud.RmiID S2C_Update_GuildUserIDxInfo =  (Nettention.Proud.RmiID)9516;
		public const Nettention.Proud.RmiID S2CRequest_FriendlyBattle =  (Nettention.Proud.RmiID)9517;
		public const Nettention.Proud.RmiID S2CResponse_FriendlyBattle =  (Nettention.Proud.RmiID)9518;
		public const Nettention.Proud.RmiID S2CCancel_FriendlyBattle =  (Nettention.Proud.RmiID)9519;
		/// <summary>
		/// This value breaks the sequence: no constant in this class uses 9520 through 9598, so new
		/// IDs can go there without clashing with these.
		/// </summary>
		public const Nettention.Proud.RmiID S2CSystemMsg = (Nettention.Proud.RmiID)9599;

		/// <summary>
		/// Repeats all twenty constants in declaration order, so a new constant shows up here only
		/// if it is added to this list as well.
		/// </summary>
		public static Nettention.Proud.RmiID[] RmiIDList = new Nettention.Proud.RmiID[]{
			S2CReEnterCh,
			S2CBroadCast_Msg,
			S2CWhisper_Msg,
			S2CReMakeGuild,
			S2CReEnterGuild_Channel,
			S2CUpdate_GuildInfo,
			S2CReOut_of_Guild_Channel,
			S2CReOut_of_Guild_ChannelForGuildMember,
			S2CWasUpdateDone,
			S2CSuccInsertFriendMatch,
			S2CSuccDeleteFriendMatch,
			S2CKickUser,
			S2CLogout,
			S2CReFail,
			S2CDonatedWASUpdateDone,
			S2C_Update_GuildUserIDxInfo,
			S2CRequest_FriendlyBattle,
			S2CResponse_FriendlyBattle,
			S2CCancel_FriendlyBattle,
			S2CSystemMsg,};
	}
}
