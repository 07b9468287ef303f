/*
 * Receives battle-related remote calls and turns each incoming message into a call on a handler
 * delegate that the application can assign. ProcessReceivedMessage reads an RmiID from the front
 * of the message and switches on it to one private ProcessReceivedMessage_ method. Each of those
 * methods builds an RmiContext from the received packet, reads its parameters in a fixed order and
 * lets the base class check the read. It can then report the call as text and as before and after
 * profiling summaries, and finally invokes the matching public delegate field. Every delegate
 * starts as a lambda that returns false, which makes the stub show a not-implemented warning, so
 * the application replaces the fields it needs with handlers that return true. Messages whose ID
 * is not in the switch are handed back with their read offset restored.
 */
namespace BT2C
{
	using Nettention.Proud;
	/// <summary>
	/// The base RmiStub supplies core, enableNotifyCallFromStub, enableStubProfiling,
	/// NotifyCallFromStub and ShowUnknownHostIDWarning, all of which are used below. Nothing in
	/// this class reads from the network itself. It acts only when ProcessReceivedMessage is called
	/// with a message that has already been received.
	/// </summary>
	public class Stub : Nettention.Proud.RmiStub
	{
		#region [ static members ]
		/// <summary>
		/// Each RmiName_ constant is the text name passed to PostCheckReadMessage,
		/// NotifyCallFromStub, ShowNotImplementedRmiWarning and both profiling summaries. Log and
		/// profiler output therefore show these strings, while the numeric IDs used for dispatch
		/// come from Common.
		/// </summary>
		public const string RmiName_ReplyCMD_Order = "BT2C.Stub.ReplyCMD_Order";
		public const string RmiName_StartLoading = "BT2C.Stub.StartLoading";
		public const string RmiName_BattleStart = "BT2C.Stub.BattleStart";
		public const string RmiName_ChangeRoomHost = "BT2C.Stub.ChangeRoomHost";
		public const string RmiName_RelayHideStart = "BT2C.Stub.RelayHideStart";
		public const string RmiName_RelayHideEnd = "BT2C.Stub.RelayHideEnd";
		public const string RmiName_RelayStand = "BT2C.Stub.RelayStand";
		public const string RmiName_RelayReloadEnd = "BT2C.Stub.RelayReloadEnd";
		public const string RmiName_RelayGunSwap = "BT2C.Stub.RelayGunSwap";
		public const string RmiName_RelayShoot = "BT2C.Stub.RelayShoot";
		public const string RmiName_RelayTaunt = "BT2C.Stub.RelayTaunt";
		public const string RmiName_DisconnectFromServer = "BT2C.Stub.DisconnectFromServer";
		public const string RmiName_BuffStart = "BT2C.Stub.BuffStart";
		public const string RmiName_BuffEnd = "BT2C.Stub.BuffEnd";
		public const string RmiName_BattleEnd = "BT2C.Stub.BattleEnd";
		public const string RmiName_HPSync = "BT2C.Stub.HPSync";
		public const string RmiName_SpawnFromServer = "BT2C.Stub.SpawnFromServer";
		public const string RmiName_DespawnFromServer = "BT2C.Stub.DespawnFromServer";
		public const string RmiName_PVEEnd = "BT2C.Stub.PVEEnd";
		public const string RmiName_PVENewWave = "BT2C.Stub.PVENewWave";
		public const string RmiName_CancelBattle = "BT2C.Stub.CancelBattle";
		public const string RmiName_ReStartStatusEffect = "BT2C.Stub.ReStartStatusEffect";
		public const string RmiName_ReEndStatusEffect = "BT2C.Stub.ReEndStatusEffect";
		public const string RmiName_ReSkillStart = "BT2C.Stub.ReSkillStart";
		public const string RmiName_ReEndSkill = "BT2C.Stub.ReEndSkill";
		public const string RmiName_PlayerDead = "BT2C.Stub.PlayerDead";
		public const string RmiName_PlayerRunaway = "BT2C.Stub.PlayerRunaway";
		public const string RmiName_ServerErrorInfo = "BT2C.Stub.ServerErrorInfo";
		public const string RmiName_AchievementCount = "BT2C.Stub.AchievementCount";
		public const string RmiName_ReLoadingState = "BT2C.Stub.ReLoadingState";
		public const string RmiName_FinishLoadingAllUser = "BT2C.Stub.FinishLoadingAllUser";
		public const string RmiName_HideReloadResponse = "BT2C.Stub.HideReloadResponse";
		/// <summary>
		/// The BT2C_ entries repeat the prefix inside the method part, so their full strings read
		/// BT2C.Stub.BT2C_ followed by the rest of the name. Any code that matches on these strings
		/// must use them exactly as written.
		/// </summary>
		public const string RmiName_BT2C_RelayBattleData = "BT2C.Stub.BT2C_RelayBattleData";
		public const string RmiName_BT2C_RelayEmoji = "BT2C.Stub.BT2C_RelayEmoji";
		public const string RmiName_BT2C_RelayReload = "BT2C.Stub.BT2C_RelayReload";
		public const string RmiName_BT2C_RelaySkillStart = "BT2C.Stub.BT2C_RelaySkillStart";
		public const string RmiName_BT2C_RelaySkillRelayInfo = "BT2C.Stub.BT2C_RelaySkillRelayInfo";
		public const string RmiName_BT2C_RelayZoomInfo = "BT2C.Stub.BT2C_RelayZoomInfo";
		public const string RmiName_ReRTTCheck = "BT2C.Stub.ReRTTCheck";
		/// <summary>
		/// RmiName_First holds the same string as RmiName_ReplyCMD_Order, the first name in the
		/// list. Nothing in this class reads it.
		/// </summary>
		public const string RmiName_First = "BT2C.Stub.ReplyCMD_Order";

		#endregion

		/// <summary>
		/// Called with an AfterRmiSummary after a handler returns, but only while
		/// enableStubProfiling is true. Because the default is an empty lambda, profiling can be
		/// switched on without assigning anything here.
		/// </summary>
		public RmiStub.AfterRmiInvocationDelegate AfterRmiInvocation = (Nettention.Proud.AfterRmiSummary summary) => {};
		/// <summary>
		/// Counterpart that runs before the handler, also only while enableStubProfiling is true.
		/// Its summary has no elapsed time, because timing is measured only around the handler call
		/// that follows it.
		/// </summary>
		public RmiStub.BeforeRmiInvocationDelegate BeforeRmiInvocation = (Nettention.Proud.BeforeRmiSummary summary) => {};

		/// <summary>
		/// Each RMI has a delegate type and a public field of that type. The first two parameters
		/// are always the sending host and the per-call context, and the decoded arguments follow
		/// in the order they are read from the message.
		/// </summary>
		public delegate bool ReplyCMD_OrderDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string OrderMsg);
		/// <summary>
		/// The default returns false, so an unassigned RMI is still decoded and run but triggers
		/// ShowNotImplementedRmiWarning. Assign with = to replace the default. With +=, the default
		/// stays in the chain, and a chained delegate returns only the last handler's result, so
		/// the outcome would depend on the order of subscription.
		/// </summary>
		public ReplyCMD_OrderDelegate ReplyCMD_Order = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string OrderMsg) => {return false;};

		/// <summary>
		/// StartLoading and BT2C_RelaySkillRelayInfo carry the most decoded arguments of any RMI
		/// here, five each. Here they are two plain numbers followed by three MafiaPacket
		/// structures.
		/// </summary>
		public delegate bool StartLoadingDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int userPlayerID, ulong RoomHost_UserID, MafiaPacket.LoadingInfo loading_info, MafiaPacket.PlayerSpawnInfos spawninfo, MafiaPacket.WaveInfo waveinfo);
		public StartLoadingDelegate StartLoading = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int userPlayerID, ulong RoomHost_UserID, MafiaPacket.LoadingInfo loading_info, MafiaPacket.PlayerSpawnInfos spawninfo, MafiaPacket.WaveInfo waveinfo) => {return false;};

		public delegate bool BattleStartDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info, MafiaPacket.BattleStartParam battle_start_param);
		public BattleStartDelegate BattleStart = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info, MafiaPacket.BattleStartParam battle_start_param) => {return false;};

		/// <summary>
		/// RoomHost_UserID is an int here, while StartLoading passes a value of the same name as a
		/// ulong. A handler that compares the two must convert one of them explicitly.
		/// </summary>
		public delegate bool ChangeRoomHostDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int RoomHost_UserID);
		public ChangeRoomHostDelegate ChangeRoomHost = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int RoomHost_UserID) => {return false;};

		public delegate bool RelayHideStartDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info);
		public RelayHideStartDelegate RelayHideStart = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info) => {return false;};

		public delegate bool RelayHideEndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info);
		public RelayHideEndDelegate RelayHideEnd = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info) => {return false;};

		public delegate bool RelayStandDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info);
		public RelayStandDelegate RelayStand = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info) => {return false;};

		public delegate bool RelayReloadEndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info, int reload_count);
		public RelayReloadEndDelegate RelayReloadEnd = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info, int reload_count) => {return false;};

		public delegate bool RelayGunSwapDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info, int gun_index);
		public RelayGunSwapDelegate RelayGunSwap = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info, int gun_index) => {return false;};

		public delegate bool RelayShootDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info, MafiaPacket.BulletInfo bullet_info);
		public RelayShootDelegate RelayShoot = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info, MafiaPacket.BulletInfo bullet_info) => {return false;};

		public delegate bool RelayTauntDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info, MafiaPacket.BattleInfo vs_battle_info);
		public RelayTauntDelegate RelayTaunt = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info, MafiaPacket.BattleInfo vs_battle_info) => {return false;};

		/// <summary>
		/// user_id and vs_user_id arrive as ulong here, whereas BuffStart and BuffEnd deliver their
		/// user_id as an int.
		/// </summary>
		public delegate bool DisconnectFromServerDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong user_id, ulong vs_user_id, string room_id, int code);
		public DisconnectFromServerDelegate DisconnectFromServer = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong user_id, ulong vs_user_id, string room_id, int code) => {return false;};

		public delegate bool BuffStartDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int user_id, string room_id, int type, int level);
		public BuffStartDelegate BuffStart = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int user_id, string room_id, int type, int level) => {return false;};

		public delegate bool BuffEndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int user_id, string room_id, int type, int level);
		public BuffEndDelegate BuffEnd = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int user_id, string room_id, int type, int level) => {return false;};

		public delegate bool BattleEndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleEndInfo end_info);
		public BattleEndDelegate BattleEnd = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleEndInfo end_info) => {return false;};

		public delegate bool HPSyncDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.HPInfo hp_info);
		public HPSyncDelegate HPSync = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.HPInfo hp_info) => {return false;};

		public delegate bool SpawnFromServerDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.SpawnInfo spawn_info);
		public SpawnFromServerDelegate SpawnFromServer = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.SpawnInfo spawn_info) => {return false;};

		public delegate bool DespawnFromServerDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.SpawnedContextInfo spawn_info);
		public DespawnFromServerDelegate DespawnFromServer = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.SpawnedContextInfo spawn_info) => {return false;};

		public delegate bool PVEEndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleEndInfo end_info);
		public PVEEndDelegate PVEEnd = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleEndInfo end_info) => {return false;};

		public delegate bool PVENewWaveDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.WaveInfo wave_info);
		public PVENewWaveDelegate PVENewWave = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.WaveInfo wave_info) => {return false;};

		public delegate bool CancelBattleDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, int code);
		public CancelBattleDelegate CancelBattle = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, int code) => {return false;};

		public delegate bool ReStartStatusEffectDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.StatusEffectTargetInfos statustargetInfos);
		public ReStartStatusEffectDelegate ReStartStatusEffect = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.StatusEffectTargetInfos statustargetInfos) => {return false;};

		public delegate bool ReEndStatusEffectDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.StatusEffectTargetInfos statustargetInfos);
		public ReEndStatusEffectDelegate ReEndStatusEffect = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.StatusEffectTargetInfos statustargetInfos) => {return false;};

		/// <summary>
		/// ReSkillStart, ReEndSkill and BT2C_RelaySkillStart share this four-int shape, and
		/// BT2C_RelaySkillRelayInfo adds one structured value after it. A handler written for one
		/// can be adapted to another by matching the parameter list.
		/// </summary>
		public delegate bool ReSkillStartDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId);
		public ReSkillStartDelegate ReSkillStart = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId) => {return false;};

		public delegate bool ReEndSkillDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId);
		public ReEndSkillDelegate ReEndSkill = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId) => {return false;};

		public delegate bool PlayerDeadDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id);
		public PlayerDeadDelegate PlayerDead = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id) => {return false;};

		public delegate bool PlayerRunawayDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id);
		public PlayerRunawayDelegate PlayerRunaway = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id) => {return false;};

		public delegate bool ServerErrorInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int error_code, string error_message);
		public ServerErrorInfoDelegate ServerErrorInfo = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int error_code, string error_message) => {return false;};

		public delegate bool AchievementCountDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int _id, int count);
		public AchievementCountDelegate AchievementCount = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int _id, int count) => {return false;};

		public delegate bool ReLoadingStateDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id, int Percentage);
		public ReLoadingStateDelegate ReLoadingState = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id, int Percentage) => {return false;};

		public delegate bool FinishLoadingAllUserDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong loding_finnishTime);
		public FinishLoadingAllUserDelegate FinishLoadingAllUser = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong loding_finnishTime) => {return false;};

		public delegate bool HideReloadResponseDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info, int reload_count);
		public HideReloadResponseDelegate HideReloadResponse = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string room_id, MafiaPacket.BattleInfo battle_info, int reload_count) => {return false;};

		public delegate bool BT2C_RelayBattleDataDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleData battle_data);
		public BT2C_RelayBattleDataDelegate BT2C_RelayBattleData = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleData battle_data) => {return false;};

		public delegate bool BT2C_RelayEmojiDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id, int Emoji_Id);
		public BT2C_RelayEmojiDelegate BT2C_RelayEmoji = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id, int Emoji_Id) => {return false;};

		public delegate bool BT2C_RelayReloadDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleInfo battle_info);
		public BT2C_RelayReloadDelegate BT2C_RelayReload = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleInfo battle_info) => {return false;};

		public delegate bool BT2C_RelaySkillStartDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId);
		public BT2C_RelaySkillStartDelegate BT2C_RelaySkillStart = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId) => {return false;};

		public delegate bool BT2C_RelaySkillRelayInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, MafiaPacket.SkillRelayDataInfos data);
		public BT2C_RelaySkillRelayInfoDelegate BT2C_RelaySkillRelayInfo = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, MafiaPacket.SkillRelayDataInfos data) => {return false;};

		/// <summary>
		/// bZoom is the only bool argument among these RMIs. It is read after the BattleInfo, not
		/// before it.
		/// </summary>
		public delegate bool BT2C_RelayZoomInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, bool bZoom);
		public BT2C_RelayZoomInfoDelegate BT2C_RelayZoomInfo = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, bool bZoom) => {return false;};

		/// <summary>
		/// ReRTTCheck carries no arguments, so its handler receives only the sender and the
		/// context.
		/// </summary>
		public delegate bool ReRTTCheckDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
		public ReRTTCheckDelegate ReRTTCheck = (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext) => {return false;};

		/// <summary>
		/// Entry point for one received message. It returns true when the leading RmiID matches a
		/// case and that case's decode and handler path has run, and false otherwise. The result
		/// does not reflect what the assigned delegate returned, because a false from a handler
		/// only produces a warning. hostTag is passed through unchanged into the context and both
		/// summaries.
		/// </summary>
		public override bool ProcessReceivedMessage(Nettention.Proud.ReceivedMessage pa, object hostTag)
		{
			// Taken from the packet once and handed to the chosen decoder, which uses it as the
			// remote argument and as the summaries' hostID.
			Nettention.Proud.HostID remote = pa.RemoteHostID;
			// A message from HostID_None only produces a warning. Processing continues, and that
			// HostID is still passed to the handler as remote.
			if(remote==HostID.HostID_None)
				base.ShowUnknownHostIDWarning(remote);

			// __msg is the read-only view of the payload. Every decoder below reads from it in
			// sequence, so the first parameter starts right after the RmiID.
			Nettention.Proud.Message __msg = pa.ReadOnlyMessage;
			// Saved so that either rejection path can rewind to this point and leave the message
			// as it arrived for whatever examines it after a false return.
			int __msgHeaderOffset = __msg.ReadOffset;
			Nettention.Proud.RmiID __RmiID;
			// If even the RmiID cannot be read, for example when the message is empty, the offset
			// is restored and false is returned without any handler being called.
			if(!__msg.Read(out __RmiID))
			{
				// reject unknown message
				__msg.ReadOffset = __msgHeaderOffset;
				return false;
			}
			// Every case passes the same four values to its decoder: the message positioned after
			// the ID, the packet, the tag and the sender. The ID constants live in Common, and
			// each case must pair with the RmiName constant and delegate of the same name.
			switch(__RmiID)
			{
			case Common.ReplyCMD_Order:
				ProcessReceivedMessage_ReplyCMD_Order(__msg,pa,hostTag,remote);
				break;
			case Common.StartLoading:
				ProcessReceivedMessage_StartLoading(__msg,pa,hostTag,remote);
				break;
			case Common.BattleStart:
				ProcessReceivedMessage_BattleStart(__msg,pa,hostTag,remote);
				break;
			case Common.ChangeRoomHost:
				ProcessReceivedMessage_ChangeRoomHost(__msg,pa,hostTag,remote);
				break;
			case Common.RelayHideStart:
				ProcessReceivedMessage_RelayHideStart(__msg,pa,hostTag,remote);
				break;
			case Common.RelayHideEnd:
				ProcessReceivedMessage_RelayHideEnd(__msg,pa,hostTag,remote);
				break;
			case Common.RelayStand:
				ProcessReceivedMessage_RelayStand(__msg,pa,hostTag,remote);
				break;
			case Common.RelayReloadEnd:
				ProcessReceivedMessage_RelayReloadEnd(__msg,pa,hostTag,remote);
				break;
			case Common.RelayGunSwap:
				ProcessReceivedMessage_RelayGunSwap(__msg,pa,hostTag,remote);
				break;
			case Common.RelayShoot:
				ProcessReceivedMessage_RelayShoot(__msg,pa,hostTag,remote);
				break;
			case Common.RelayTaunt:
				ProcessReceivedMessage_RelayTaunt(__msg,pa,hostTag,remote);
				break;
			case Common.DisconnectFromServer:
				ProcessReceivedMessage_DisconnectFromServer(__msg,pa,hostTag,remote);
				break;
			case Common.BuffStart:
				ProcessReceivedMessage_BuffStart(__msg,pa,hostTag,remote);
				break;
			case Common.BuffEnd:
				ProcessReceivedMessage_BuffEnd(__msg,pa,hostTag,remote);
				break;
			case Common.BattleEnd:
				ProcessReceivedMessage_BattleEnd(__msg,pa,hostTag,remote);
				break;
			case Common.HPSync:
				ProcessReceivedMessage_HPSync(__msg,pa,hostTag,remote);
				break;
			case Common.SpawnFromServer:
				ProcessReceivedMessage_SpawnFromServer(__msg,pa,hostTag,remote);
				break;
			case Common.DespawnFromServer:
				ProcessReceivedMessage_DespawnFromServer(__msg,pa,hostTag,remote);
				break;
			case Common.PVEEnd:
				ProcessReceivedMessage_PVEEnd(__msg,pa,hostTag,remote);
				break;
			case Common.PVENewWave:
				ProcessReceivedMessage_PVENewWave(__msg,pa,hostTag,remote);
				break;
			case Common.CancelBattle:
				ProcessReceivedMessage_CancelBattle(__msg,pa,hostTag,remote);
				break;
			case Common.ReStartStatusEffect:
				ProcessReceivedMessage_ReStartStatusEffect(__msg,pa,hostTag,remote);
				break;
			case Common.ReEndStatusEffect:
				ProcessReceivedMessage_ReEndStatusEffect(__msg,pa,hostTag,remote);
				break;
			case Common.ReSkillStart:
				ProcessReceivedMessage_ReSkillStart(__msg,pa,hostTag,remote);
				break;
			case Common.ReEndSkill:
				ProcessReceivedMessage_ReEndSkill(__msg,pa,hostTag,remote);
				break;
			case Common.PlayerDead:
				ProcessReceivedMessage_PlayerDead(__msg,pa,hostTag,remote);
				break;
			case Common.PlayerRunaway:
				ProcessReceivedMessage_PlayerRunaway(__msg,pa,hostTag,remote);
				break;
			case Common.ServerErrorInfo:
				ProcessReceivedMessage_ServerErrorInfo(__msg,pa,hostTag,remote);
				break;
			case Common.AchievementCount:
				ProcessReceivedMessage_AchievementCount(__msg,pa,hostTag,remote);
				break;
			case Common.ReLoadingState:
				ProcessReceivedMessage_ReLoadingState(__msg,pa,hostTag,remote);
				break;
			case Common.FinishLoadingAllUser:
				ProcessReceivedMessage_FinishLoadingAllUser(__msg,pa,hostTag,remote);
				break;
			case Common.HideReloadResponse:
				ProcessReceivedMessage_HideReloadResponse(__msg,pa,hostTag,remote);
				break;
			case Common.BT2C_RelayBattleData:
				ProcessReceivedMessage_BT2C_RelayBattleData(__msg,pa,hostTag,remote);
				break;
			case Common.BT2C_RelayEmoji:
				ProcessReceivedMessage_BT2C_RelayEmoji(__msg,pa,hostTag,remote);
				break;
			case Common.BT2C_RelayReload:
				ProcessReceivedMessage_BT2C_RelayReload(__msg,pa,hostTag,remote);
				break;
			case Common.BT2C_RelaySkillStart:
				ProcessReceivedMessage_BT2C_RelaySkillStart(__msg,pa,hostTag,remote);
				break;
			case Common.BT2C_RelaySkillRelayInfo:
				ProcessReceivedMessage_BT2C_RelaySkillRelayInfo(__msg,pa,hostTag,remote);
				break;
			case Common.BT2C_RelayZoomInfo:
				ProcessReceivedMessage_BT2C_RelayZoomInfo(__msg,pa,hostTag,remote);
				break;
			case Common.ReRTTCheck:
				ProcessReceivedMessage_ReRTTCheck(__msg,pa,hostTag,remote);
				break;
			// An ID this stub does not handle rewinds the offset and returns false, the same way
			// an unreadable header is treated.
			default:
				__msg.ReadOffset = __msgHeaderOffset;
				return false;
			}
			// Reached after any matched case, whether or not its handler returned true.
			return true;
		}
		/// <summary>
		/// Decodes one string and passes it to ReplyCMD_Order. The same sequence is used by every
		/// decoder below. It builds the context, reads the arguments in message order and
		/// post-checks the read. It then sends the optional text notification and the optional
		/// before summary, makes the timed handler call, warns on false and sends the optional
		/// after summary.
		/// </summary>
		void ProcessReceivedMessage_ReplyCMD_Order(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			// A new context is made for each call and filled from the received packet. It carries
			// the sender, whether the message came through a relay, the caller's hostTag, and the
			// packet's encryption and compression modes, so the handler can tell how the call
			// arrived.
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string OrderMsg;
			// Arguments are read strictly in the order the sender wrote them. Adding or reordering
			// a parameter has to be mirrored on the sending side, or every later field is decoded
			// from the wrong bytes.
			Nettention.Proud.Marshaler.Read(__msg, out OrderMsg);


			// Runs after the last Read and before anything else uses the values, and is given the
			// RMI name for its report.
			base.core.PostCheckReadMessage(__msg, RmiName_ReplyCMD_Order); 

			// This text path exists for inspecting calls. Each argument is appended as its
			// ToString() followed by a comma, so an OrderMsg of abc becomes "abc," and is reported
			// together with the ID and name.
			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + OrderMsg.ToString()+",";
				NotifyCallFromStub(Common.ReplyCMD_Order, RmiName_ReplyCMD_Order, __memTxt);
			}

			// The before summary names the call and the sender. It is built only when profiling is
			// on, so the path with profiling off creates no summary objects.
			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.ReplyCMD_Order;
				__summary.rmiName = RmiName_ReplyCMD_Order;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			// Despite its name, this holds the start timestamp in milliseconds and is read even
			// when profiling is off. The after summary turns it into a duration by subtraction.
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives the sender, the context and the decoded string. Its bool result
			// is used only to decide whether to warn.
			bool __ret = ReplyCMD_Order(remote, __rmiContext ,OrderMsg);
			// A false result, which the default lambda always returns, reports the RMI as not
			// implemented. It does not undo the call or change what ProcessReceivedMessage
			// returns.
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_ReplyCMD_Order);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.ReplyCMD_Order;
				__summary.rmiName = RmiName_ReplyCMD_Order;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				// Elapsed time is the end time minus the start time: a call that starts at 5000 ms
				// and ends at 5012 ms gives 12. The figure also covers the warning call above,
				// because that runs before this line.
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Decodes five arguments in order for StartLoading. First come int userPlayerID and ulong
		/// RoomHost_UserID through the library Marshaler, then LoadingInfo, PlayerSpawnInfos and
		/// WaveInfo through MafiaPacket.MafiaMarshaler.
		/// </summary>
		void ProcessReceivedMessage_StartLoading(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int userPlayerID;
			Nettention.Proud.Marshaler.Read(__msg, out userPlayerID);
			ulong RoomHost_UserID;
			Nettention.Proud.Marshaler.Read(__msg, out RoomHost_UserID);
			MafiaPacket.LoadingInfo loading_info;
			// The three structured values use MafiaMarshaler instead of the base Marshaler. Both
			// readers work on the same __msg, so each one starts where the previous read stopped.
			MafiaPacket.MafiaMarshaler.Read(__msg, out loading_info);
			MafiaPacket.PlayerSpawnInfos spawninfo;
			MafiaPacket.MafiaMarshaler.Read(__msg, out spawninfo);
			MafiaPacket.WaveInfo waveinfo;
			MafiaPacket.MafiaMarshaler.Read(__msg, out waveinfo);


			base.core.PostCheckReadMessage(__msg, RmiName_StartLoading); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				// With userPlayerID 2 and RoomHost_UserID 10, the text starts "2,10," and
				// continues with each info object's ToString() and a comma.
				__memTxt = __memTxt + userPlayerID.ToString()+",";
				__memTxt = __memTxt + RoomHost_UserID.ToString()+",";
				__memTxt = __memTxt + loading_info.ToString()+",";
				__memTxt = __memTxt + spawninfo.ToString()+",";
				__memTxt = __memTxt + waveinfo.ToString()+",";
				NotifyCallFromStub(Common.StartLoading, RmiName_StartLoading, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.StartLoading;
				__summary.rmiName = RmiName_StartLoading;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives the five values in the same order they were read. Its parameter
			// list must keep that order.
			bool __ret = StartLoading(remote, __rmiContext ,userPlayerID,RoomHost_UserID,loading_info,spawninfo,waveinfo);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_StartLoading);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.StartLoading;
				__summary.rmiName = RmiName_StartLoading;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a BattleStartInfo followed by a BattleStartParam, both through MafiaMarshaler, and
		/// passes the pair to BattleStart.
		/// </summary>
		void ProcessReceivedMessage_BattleStart(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			MafiaPacket.BattleStartInfo battle_start_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_start_info);
			MafiaPacket.BattleStartParam battle_start_param;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_start_param);


			base.core.PostCheckReadMessage(__msg, RmiName_BattleStart); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				// The notify text is the two objects' ToString() results, each followed by a
				// comma. What they print depends on how the MafiaPacket types define ToString.
				__memTxt = __memTxt + battle_start_info.ToString()+",";
				__memTxt = __memTxt + battle_start_param.ToString()+",";
				NotifyCallFromStub(Common.BattleStart, RmiName_BattleStart, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.BattleStart;
				__summary.rmiName = RmiName_BattleStart;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// Both structures are handed over exactly as decoded. The stub applies no check
			// between them.
			bool __ret = BattleStart(remote, __rmiContext ,battle_start_info,battle_start_param);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_BattleStart);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.BattleStart;
				__summary.rmiName = RmiName_BattleStart;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a single int and passes it to ChangeRoomHost as RoomHost_UserID.
		/// </summary>
		void ProcessReceivedMessage_ChangeRoomHost(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int RoomHost_UserID;
			Nettention.Proud.Marshaler.Read(__msg, out RoomHost_UserID);


			base.core.PostCheckReadMessage(__msg, RmiName_ChangeRoomHost); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				// An ID of 4 is reported as "4,".
				__memTxt = __memTxt + RoomHost_UserID.ToString()+",";
				NotifyCallFromStub(Common.ChangeRoomHost, RmiName_ChangeRoomHost, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.ChangeRoomHost;
				__summary.rmiName = RmiName_ChangeRoomHost;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// This is the only argument. Any lookup of the player behind the ID is up to the
			// assigned handler.
			bool __ret = ChangeRoomHost(remote, __rmiContext ,RoomHost_UserID);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_ChangeRoomHost);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.ChangeRoomHost;
				__summary.rmiName = RmiName_ChangeRoomHost;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a room ID string and then a BattleInfo, and calls RelayHideStart with them.
		/// RelayHideEnd and RelayStand below read the same two values and differ only in the ID,
		/// name and delegate they use.
		/// </summary>
		void ProcessReceivedMessage_RelayHideStart(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string room_id;
			// The room ID is the first value after the RmiID, and the BattleInfo read begins where
			// it ends.
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			MafiaPacket.BattleInfo battle_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_info);


			base.core.PostCheckReadMessage(__msg, RmiName_RelayHideStart); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				// Calling ToString() on a string returns the same text, so a room of r1 produces
				// "r1," before the BattleInfo text.
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + battle_info.ToString()+",";
				NotifyCallFromStub(Common.RelayHideStart, RmiName_RelayHideStart, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.RelayHideStart;
				__summary.rmiName = RmiName_RelayHideStart;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = RelayHideStart(remote, __rmiContext ,room_id,battle_info);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_RelayHideStart);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.RelayHideStart;
				__summary.rmiName = RmiName_RelayHideStart;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Same layout as RelayHideStart, a string room ID followed by a BattleInfo, but routed to
		/// RelayHideEnd.
		/// </summary>
		void ProcessReceivedMessage_RelayHideEnd(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			MafiaPacket.BattleInfo battle_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_info);


			base.core.PostCheckReadMessage(__msg, RmiName_RelayHideEnd); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + battle_info.ToString()+",";
				NotifyCallFromStub(Common.RelayHideEnd, RmiName_RelayHideEnd, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.RelayHideEnd;
				__summary.rmiName = RmiName_RelayHideEnd;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives the room ID first and the BattleInfo second, matching the read
			// order above.
			bool __ret = RelayHideEnd(remote, __rmiContext ,room_id,battle_info);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_RelayHideEnd);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.RelayHideEnd;
				__summary.rmiName = RmiName_RelayHideEnd;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads the same room ID and BattleInfo pair and calls RelayStand.
		/// </summary>
		void ProcessReceivedMessage_RelayStand(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			MafiaPacket.BattleInfo battle_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_info);


			base.core.PostCheckReadMessage(__msg, RmiName_RelayStand); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + battle_info.ToString()+",";
				NotifyCallFromStub(Common.RelayStand, RmiName_RelayStand, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.RelayStand;
				__summary.rmiName = RmiName_RelayStand;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// Only the delegate and the name strings set this apart from the two hide decoders
			// above.
			bool __ret = RelayStand(remote, __rmiContext ,room_id,battle_info);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_RelayStand);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.RelayStand;
				__summary.rmiName = RmiName_RelayStand;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Adds a trailing int reload_count, read last, to the room ID and BattleInfo pair and
		/// passes all three to RelayReloadEnd. HideReloadResponse further down reads the same three
		/// fields in the same order.
		/// </summary>
		void ProcessReceivedMessage_RelayReloadEnd(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			MafiaPacket.BattleInfo battle_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_info);
			int reload_count;
			// Read after the BattleInfo, so its position depends on the BattleInfo having been
			// decoded to its full length first.
			Nettention.Proud.Marshaler.Read(__msg, out reload_count);


			base.core.PostCheckReadMessage(__msg, RmiName_RelayReloadEnd); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + battle_info.ToString()+",";
				// With room r1 and a reload_count of 3, the text is "r1," then the BattleInfo
				// text, and ends with "3,".
				__memTxt = __memTxt + reload_count.ToString()+",";
				NotifyCallFromStub(Common.RelayReloadEnd, RmiName_RelayReloadEnd, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.RelayReloadEnd;
				__summary.rmiName = RmiName_RelayReloadEnd;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = RelayReloadEnd(remote, __rmiContext ,room_id,battle_info,reload_count);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_RelayReloadEnd);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.RelayReloadEnd;
				__summary.rmiName = RmiName_RelayReloadEnd;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a room ID, a BattleInfo and then an int gun_index, and delivers them to
		/// RelayGunSwap. The index is passed on as read, with no range check in this method.
		/// </summary>
		void ProcessReceivedMessage_RelayGunSwap(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			MafiaPacket.BattleInfo battle_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_info);
			int gun_index;
			Nettention.Proud.Marshaler.Read(__msg, out gun_index);


			base.core.PostCheckReadMessage(__msg, RmiName_RelayGunSwap); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + battle_info.ToString()+",";
				// A gun_index of 1 adds "1," as the last entry of the notify text.
				__memTxt = __memTxt + gun_index.ToString()+",";
				NotifyCallFromStub(Common.RelayGunSwap, RmiName_RelayGunSwap, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.RelayGunSwap;
				__summary.rmiName = RmiName_RelayGunSwap;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = RelayGunSwap(remote, __rmiContext ,room_id,battle_info,gun_index);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_RelayGunSwap);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.RelayGunSwap;
				__summary.rmiName = RmiName_RelayGunSwap;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a room ID, a BattleInfo and then a BulletInfo, the last two through
		/// MafiaMarshaler, and delivers them to RelayShoot.
		/// </summary>
		void ProcessReceivedMessage_RelayShoot(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			MafiaPacket.BattleInfo battle_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_info);
			MafiaPacket.BulletInfo bullet_info;
			// The BulletInfo is the last value in the message, so the post-check that follows runs
			// once it has been read.
			MafiaPacket.MafiaMarshaler.Read(__msg, out bullet_info);


			base.core.PostCheckReadMessage(__msg, RmiName_RelayShoot); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + battle_info.ToString()+",";
				__memTxt = __memTxt + bullet_info.ToString()+",";
				NotifyCallFromStub(Common.RelayShoot, RmiName_RelayShoot, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.RelayShoot;
				__summary.rmiName = RmiName_RelayShoot;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = RelayShoot(remote, __rmiContext ,room_id,battle_info,bullet_info);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_RelayShoot);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.RelayShoot;
				__summary.rmiName = RmiName_RelayShoot;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a room ID followed by two BattleInfo values, battle_info first and vs_battle_info
		/// second. Both have the same type, so only the read order tells them apart, and sender and
		/// receiver must agree on it.
		/// </summary>
		void ProcessReceivedMessage_RelayTaunt(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			MafiaPacket.BattleInfo battle_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_info);
			MafiaPacket.BattleInfo vs_battle_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out vs_battle_info);


			base.core.PostCheckReadMessage(__msg, RmiName_RelayTaunt); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + battle_info.ToString()+",";
				__memTxt = __memTxt + vs_battle_info.ToString()+",";
				NotifyCallFromStub(Common.RelayTaunt, RmiName_RelayTaunt, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.RelayTaunt;
				__summary.rmiName = RmiName_RelayTaunt;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// Swapping these two arguments would still compile, because their types match. Keep
			// them in read order.
			bool __ret = RelayTaunt(remote, __rmiContext ,room_id,battle_info,vs_battle_info);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_RelayTaunt);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.RelayTaunt;
				__summary.rmiName = RmiName_RelayTaunt;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads two ulong IDs, a room ID string and an int code, in that order, for
		/// DisconnectFromServer. Calling the handler does not by itself close any connection here;
		/// what happens next is up to the assigned delegate.
		/// </summary>
		void ProcessReceivedMessage_DisconnectFromServer(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			ulong user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);
			ulong vs_user_id;
			Nettention.Proud.Marshaler.Read(__msg, out vs_user_id);
			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			int code;
			Nettention.Proud.Marshaler.Read(__msg, out code);


			base.core.PostCheckReadMessage(__msg, RmiName_DisconnectFromServer); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + user_id.ToString()+",";
				__memTxt = __memTxt + vs_user_id.ToString()+",";
				__memTxt = __memTxt + room_id.ToString()+",";
				// For user_id 11, vs_user_id 12, room r1 and code 0, the text is "11,12,r1,0,".
				__memTxt = __memTxt + code.ToString()+",";
				NotifyCallFromStub(Common.DisconnectFromServer, RmiName_DisconnectFromServer, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.DisconnectFromServer;
				__summary.rmiName = RmiName_DisconnectFromServer;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = DisconnectFromServer(remote, __rmiContext ,user_id,vs_user_id,room_id,code);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_DisconnectFromServer);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.DisconnectFromServer;
				__summary.rmiName = RmiName_DisconnectFromServer;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads int user_id, string room_id, int type and int level for BuffStart. The room ID
		/// comes second here, not first as in the relay decoders.
		/// </summary>
		void ProcessReceivedMessage_BuffStart(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);
			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			int type;
			Nettention.Proud.Marshaler.Read(__msg, out type);
			int level;
			Nettention.Proud.Marshaler.Read(__msg, out level);


			base.core.PostCheckReadMessage(__msg, RmiName_BuffStart); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + user_id.ToString()+",";
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + type.ToString()+",";
				// A user_id of 5, room r1, type 2 and level 1 give "5,r1,2,1,".
				__memTxt = __memTxt + level.ToString()+",";
				NotifyCallFromStub(Common.BuffStart, RmiName_BuffStart, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.BuffStart;
				__summary.rmiName = RmiName_BuffStart;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = BuffStart(remote, __rmiContext ,user_id,room_id,type,level);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_BuffStart);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.BuffStart;
				__summary.rmiName = RmiName_BuffStart;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads the same four fields in the same order as BuffStart and delivers them to BuffEnd.
		/// A pair of handlers can match an end to its start on user_id, type and level.
		/// </summary>
		void ProcessReceivedMessage_BuffEnd(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);
			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			int type;
			Nettention.Proud.Marshaler.Read(__msg, out type);
			int level;
			Nettention.Proud.Marshaler.Read(__msg, out level);


			base.core.PostCheckReadMessage(__msg, RmiName_BuffEnd); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + user_id.ToString()+",";
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + type.ToString()+",";
				__memTxt = __memTxt + level.ToString()+",";
				NotifyCallFromStub(Common.BuffEnd, RmiName_BuffEnd, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.BuffEnd;
				__summary.rmiName = RmiName_BuffEnd;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler receives exactly the values BuffStart would receive for the same buff,
			// so the two delegate types stay interchangeable in shape.
			bool __ret = BuffEnd(remote, __rmiContext ,user_id,room_id,type,level);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_BuffEnd);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.BuffEnd;
				__summary.rmiName = RmiName_BuffEnd;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads one BattleEndInfo and passes it to BattleEnd. PVEEnd reads the same type but goes
		/// to its own delegate, so the two kinds of ending can be handled separately.
		/// </summary>
		void ProcessReceivedMessage_BattleEnd(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			MafiaPacket.BattleEndInfo end_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out end_info);


			base.core.PostCheckReadMessage(__msg, RmiName_BattleEnd); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + end_info.ToString()+",";
				NotifyCallFromStub(Common.BattleEnd, RmiName_BattleEnd, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.BattleEnd;
				__summary.rmiName = RmiName_BattleEnd;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The single structure is the whole payload, so the post-check above runs right after
			// this one read.
			bool __ret = BattleEnd(remote, __rmiContext ,end_info);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_BattleEnd);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.BattleEnd;
				__summary.rmiName = RmiName_BattleEnd;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a room ID and an HPInfo and calls HPSync.
		/// </summary>
		void ProcessReceivedMessage_HPSync(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			MafiaPacket.HPInfo hp_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out hp_info);


			base.core.PostCheckReadMessage(__msg, RmiName_HPSync); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + hp_info.ToString()+",";
				NotifyCallFromStub(Common.HPSync, RmiName_HPSync, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.HPSync;
				__summary.rmiName = RmiName_HPSync;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// How hp_info is applied is left to the handler. The stub passes it as decoded.
			bool __ret = HPSync(remote, __rmiContext ,room_id,hp_info);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_HPSync);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.HPSync;
				__summary.rmiName = RmiName_HPSync;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a room ID and a SpawnInfo and calls SpawnFromServer.
		/// </summary>
		void ProcessReceivedMessage_SpawnFromServer(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			MafiaPacket.SpawnInfo spawn_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out spawn_info);


			base.core.PostCheckReadMessage(__msg, RmiName_SpawnFromServer); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + spawn_info.ToString()+",";
				NotifyCallFromStub(Common.SpawnFromServer, RmiName_SpawnFromServer, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.SpawnFromServer;
				__summary.rmiName = RmiName_SpawnFromServer;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = SpawnFromServer(remote, __rmiContext ,room_id,spawn_info);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_SpawnFromServer);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.SpawnFromServer;
				__summary.rmiName = RmiName_SpawnFromServer;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a room ID and a SpawnedContextInfo, not a SpawnInfo, although the local is again
		/// named spawn_info. The value decoded after the room ID therefore has a different type
		/// from the one in SpawnFromServer.
		/// </summary>
		void ProcessReceivedMessage_DespawnFromServer(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			MafiaPacket.SpawnedContextInfo spawn_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out spawn_info);


			base.core.PostCheckReadMessage(__msg, RmiName_DespawnFromServer); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + spawn_info.ToString()+",";
				NotifyCallFromStub(Common.DespawnFromServer, RmiName_DespawnFromServer, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.DespawnFromServer;
				__summary.rmiName = RmiName_DespawnFromServer;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler's second argument is typed SpawnedContextInfo. A handler written for
			// SpawnFromServer cannot be assigned here as it is.
			bool __ret = DespawnFromServer(remote, __rmiContext ,room_id,spawn_info);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_DespawnFromServer);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.DespawnFromServer;
				__summary.rmiName = RmiName_DespawnFromServer;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a BattleEndInfo, the type BattleEnd also uses, and calls PVEEnd.
		/// </summary>
		void ProcessReceivedMessage_PVEEnd(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			MafiaPacket.BattleEndInfo end_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out end_info);


			base.core.PostCheckReadMessage(__msg, RmiName_PVEEnd); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + end_info.ToString()+",";
				NotifyCallFromStub(Common.PVEEnd, RmiName_PVEEnd, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.PVEEnd;
				__summary.rmiName = RmiName_PVEEnd;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = PVEEnd(remote, __rmiContext ,end_info);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_PVEEnd);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.PVEEnd;
				__summary.rmiName = RmiName_PVEEnd;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads one WaveInfo and calls PVENewWave. StartLoading also carries a WaveInfo, as its
		/// last argument.
		/// </summary>
		void ProcessReceivedMessage_PVENewWave(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			MafiaPacket.WaveInfo wave_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out wave_info);


			base.core.PostCheckReadMessage(__msg, RmiName_PVENewWave); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + wave_info.ToString()+",";
				NotifyCallFromStub(Common.PVENewWave, RmiName_PVENewWave, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.PVENewWave;
				__summary.rmiName = RmiName_PVENewWave;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = PVENewWave(remote, __rmiContext ,wave_info);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_PVENewWave);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.PVENewWave;
				__summary.rmiName = RmiName_PVENewWave;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a room ID and then an int code for CancelBattle. For room r1 and code 2, the
		/// notify text is "r1,2,".
		/// </summary>
		void ProcessReceivedMessage_CancelBattle(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			int code;
			Nettention.Proud.Marshaler.Read(__msg, out code);


			base.core.PostCheckReadMessage(__msg, RmiName_CancelBattle); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + code.ToString()+",";
				NotifyCallFromStub(Common.CancelBattle, RmiName_CancelBattle, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.CancelBattle;
				__summary.rmiName = RmiName_CancelBattle;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The code reaches the handler unchanged. Its meaning is not interpreted in this
			// method.
			bool __ret = CancelBattle(remote, __rmiContext ,room_id,code);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_CancelBattle);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.CancelBattle;
				__summary.rmiName = RmiName_CancelBattle;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a StatusEffectTargetInfos and calls ReStartStatusEffect. ReEndStatusEffect below
		/// reads the same type.
		/// </summary>
		void ProcessReceivedMessage_ReStartStatusEffect(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			MafiaPacket.StatusEffectTargetInfos statustargetInfos;
			MafiaPacket.MafiaMarshaler.Read(__msg, out statustargetInfos);


			base.core.PostCheckReadMessage(__msg, RmiName_ReStartStatusEffect); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + statustargetInfos.ToString()+",";
				NotifyCallFromStub(Common.ReStartStatusEffect, RmiName_ReStartStatusEffect, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.ReStartStatusEffect;
				__summary.rmiName = RmiName_ReStartStatusEffect;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = ReStartStatusEffect(remote, __rmiContext ,statustargetInfos);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_ReStartStatusEffect);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.ReStartStatusEffect;
				__summary.rmiName = RmiName_ReStartStatusEffect;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads the same StatusEffectTargetInfos structure as ReStartStatusEffect and routes it to
		/// ReEndStatusEffect.
		/// </summary>
		void ProcessReceivedMessage_ReEndStatusEffect(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			MafiaPacket.StatusEffectTargetInfos statustargetInfos;
			MafiaPacket.MafiaMarshaler.Read(__msg, out statustargetInfos);


			base.core.PostCheckReadMessage(__msg, RmiName_ReEndStatusEffect); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + statustargetInfos.ToString()+",";
				NotifyCallFromStub(Common.ReEndStatusEffect, RmiName_ReEndStatusEffect, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.ReEndStatusEffect;
				__summary.rmiName = RmiName_ReEndStatusEffect;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = ReEndStatusEffect(remote, __rmiContext ,statustargetInfos);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_ReEndStatusEffect);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.ReEndStatusEffect;
				__summary.rmiName = RmiName_ReEndStatusEffect;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads four ints, player_id, unit_id, gun_idx and skillId, and passes them to
		/// ReSkillStart. ReEndSkill and BT2C_RelaySkillStart read the same four ints in the same
		/// order, and BT2C_RelaySkillRelayInfo reads them before an extra payload.
		/// </summary>
		void ProcessReceivedMessage_ReSkillStart(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int player_id;
			Nettention.Proud.Marshaler.Read(__msg, out player_id);
			int unit_id;
			Nettention.Proud.Marshaler.Read(__msg, out unit_id);
			int gun_idx;
			Nettention.Proud.Marshaler.Read(__msg, out gun_idx);
			int skillId;
			Nettention.Proud.Marshaler.Read(__msg, out skillId);


			base.core.PostCheckReadMessage(__msg, RmiName_ReSkillStart); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + player_id.ToString()+",";
				__memTxt = __memTxt + unit_id.ToString()+",";
				__memTxt = __memTxt + gun_idx.ToString()+",";
				// A player_id of 1, unit_id 7, gun_idx 0 and skillId 30 give "1,7,0,30,".
				__memTxt = __memTxt + skillId.ToString()+",";
				NotifyCallFromStub(Common.ReSkillStart, RmiName_ReSkillStart, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.ReSkillStart;
				__summary.rmiName = RmiName_ReSkillStart;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = ReSkillStart(remote, __rmiContext ,player_id,unit_id,gun_idx,skillId);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_ReSkillStart);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.ReSkillStart;
				__summary.rmiName = RmiName_ReSkillStart;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads the same four ints as ReSkillStart and routes them to ReEndSkill.
		/// </summary>
		void ProcessReceivedMessage_ReEndSkill(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int player_id;
			Nettention.Proud.Marshaler.Read(__msg, out player_id);
			int unit_id;
			Nettention.Proud.Marshaler.Read(__msg, out unit_id);
			int gun_idx;
			Nettention.Proud.Marshaler.Read(__msg, out gun_idx);
			int skillId;
			Nettention.Proud.Marshaler.Read(__msg, out skillId);


			base.core.PostCheckReadMessage(__msg, RmiName_ReEndSkill); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + player_id.ToString()+",";
				__memTxt = __memTxt + unit_id.ToString()+",";
				__memTxt = __memTxt + gun_idx.ToString()+",";
				__memTxt = __memTxt + skillId.ToString()+",";
				NotifyCallFromStub(Common.ReEndSkill, RmiName_ReEndSkill, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.ReEndSkill;
				__summary.rmiName = RmiName_ReEndSkill;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// All four values are ints, so swapping any two of them would still compile. The order
			// must follow the reads above.
			bool __ret = ReEndSkill(remote, __rmiContext ,player_id,unit_id,gun_idx,skillId);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_ReEndSkill);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.ReEndSkill;
				__summary.rmiName = RmiName_ReEndSkill;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads one int player_id and calls PlayerDead. A value of 3 is reported as "3,".
		/// </summary>
		void ProcessReceivedMessage_PlayerDead(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int player_id;
			Nettention.Proud.Marshaler.Read(__msg, out player_id);


			base.core.PostCheckReadMessage(__msg, RmiName_PlayerDead); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + player_id.ToString()+",";
				NotifyCallFromStub(Common.PlayerDead, RmiName_PlayerDead, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.PlayerDead;
				__summary.rmiName = RmiName_PlayerDead;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = PlayerDead(remote, __rmiContext ,player_id);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_PlayerDead);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.PlayerDead;
				__summary.rmiName = RmiName_PlayerDead;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Same single-int shape as PlayerDead, routed to PlayerRunaway.
		/// </summary>
		void ProcessReceivedMessage_PlayerRunaway(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int player_id;
			Nettention.Proud.Marshaler.Read(__msg, out player_id);


			base.core.PostCheckReadMessage(__msg, RmiName_PlayerRunaway); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + player_id.ToString()+",";
				NotifyCallFromStub(Common.PlayerRunaway, RmiName_PlayerRunaway, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.PlayerRunaway;
				__summary.rmiName = RmiName_PlayerRunaway;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = PlayerRunaway(remote, __rmiContext ,player_id);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_PlayerRunaway);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.PlayerRunaway;
				__summary.rmiName = RmiName_PlayerRunaway;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads an int error_code and then a string error_message for ServerErrorInfo. The number
		/// comes first in the message, the reverse of CancelBattle's string-then-int order.
		/// </summary>
		void ProcessReceivedMessage_ServerErrorInfo(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int error_code;
			Nettention.Proud.Marshaler.Read(__msg, out error_code);
			string error_message;
			Nettention.Proud.Marshaler.Read(__msg, out error_message);


			base.core.PostCheckReadMessage(__msg, RmiName_ServerErrorInfo); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + error_code.ToString()+",";
				// An error_code of 100 with the message fail is reported as "100,fail,".
				__memTxt = __memTxt + error_message.ToString()+",";
				NotifyCallFromStub(Common.ServerErrorInfo, RmiName_ServerErrorInfo, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.ServerErrorInfo;
				__summary.rmiName = RmiName_ServerErrorInfo;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = ServerErrorInfo(remote, __rmiContext ,error_code,error_message);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_ServerErrorInfo);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.ServerErrorInfo;
				__summary.rmiName = RmiName_ServerErrorInfo;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads int _id and then int count for AchievementCount.
		/// </summary>
		void ProcessReceivedMessage_AchievementCount(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int _id;
			Nettention.Proud.Marshaler.Read(__msg, out _id);
			int count;
			Nettention.Proud.Marshaler.Read(__msg, out count);


			base.core.PostCheckReadMessage(__msg, RmiName_AchievementCount); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + _id.ToString()+",";
				// An _id of 8 with a count of 2 gives "8,2,".
				__memTxt = __memTxt + count.ToString()+",";
				NotifyCallFromStub(Common.AchievementCount, RmiName_AchievementCount, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.AchievementCount;
				__summary.rmiName = RmiName_AchievementCount;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = AchievementCount(remote, __rmiContext ,_id,count);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_AchievementCount);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.AchievementCount;
				__summary.rmiName = RmiName_AchievementCount;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads player_id and Percentage as ints for ReLoadingState. Percentage is not
		/// range-checked here, so the handler sees whatever int was sent.
		/// </summary>
		void ProcessReceivedMessage_ReLoadingState(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int player_id;
			Nettention.Proud.Marshaler.Read(__msg, out player_id);
			int Percentage;
			Nettention.Proud.Marshaler.Read(__msg, out Percentage);


			base.core.PostCheckReadMessage(__msg, RmiName_ReLoadingState); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + player_id.ToString()+",";
				// Player 2 at 50 gives "2,50,".
				__memTxt = __memTxt + Percentage.ToString()+",";
				NotifyCallFromStub(Common.ReLoadingState, RmiName_ReLoadingState, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.ReLoadingState;
				__summary.rmiName = RmiName_ReLoadingState;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = ReLoadingState(remote, __rmiContext ,player_id,Percentage);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_ReLoadingState);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.ReLoadingState;
				__summary.rmiName = RmiName_ReLoadingState;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads one ulong, loding_finnishTime, and passes it unchanged to FinishLoadingAllUser.
		/// This code does not fix its unit.
		/// </summary>
		void ProcessReceivedMessage_FinishLoadingAllUser(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			ulong loding_finnishTime;
			Nettention.Proud.Marshaler.Read(__msg, out loding_finnishTime);


			base.core.PostCheckReadMessage(__msg, RmiName_FinishLoadingAllUser); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + loding_finnishTime.ToString()+",";
				NotifyCallFromStub(Common.FinishLoadingAllUser, RmiName_FinishLoadingAllUser, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.FinishLoadingAllUser;
				__summary.rmiName = RmiName_FinishLoadingAllUser;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = FinishLoadingAllUser(remote, __rmiContext ,loding_finnishTime);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_FinishLoadingAllUser);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.FinishLoadingAllUser;
				__summary.rmiName = RmiName_FinishLoadingAllUser;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads the same three fields as RelayReloadEnd, a room ID, a BattleInfo and a
		/// reload_count, and delivers them to HideReloadResponse.
		/// </summary>
		void ProcessReceivedMessage_HideReloadResponse(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			string room_id;
			Nettention.Proud.Marshaler.Read(__msg, out room_id);
			MafiaPacket.BattleInfo battle_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_info);
			int reload_count;
			Nettention.Proud.Marshaler.Read(__msg, out reload_count);


			base.core.PostCheckReadMessage(__msg, RmiName_HideReloadResponse); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + room_id.ToString()+",";
				__memTxt = __memTxt + battle_info.ToString()+",";
				__memTxt = __memTxt + reload_count.ToString()+",";
				NotifyCallFromStub(Common.HideReloadResponse, RmiName_HideReloadResponse, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.HideReloadResponse;
				__summary.rmiName = RmiName_HideReloadResponse;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The arguments are passed in read order, as in RelayReloadEnd, so one handler body
			// can serve both delegates if their types match.
			bool __ret = HideReloadResponse(remote, __rmiContext ,room_id,battle_info,reload_count);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_HideReloadResponse);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.HideReloadResponse;
				__summary.rmiName = RmiName_HideReloadResponse;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a single BattleData through MafiaMarshaler and calls BT2C_RelayBattleData.
		/// </summary>
		void ProcessReceivedMessage_BT2C_RelayBattleData(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			MafiaPacket.BattleData battle_data;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_data);


			base.core.PostCheckReadMessage(__msg, RmiName_BT2C_RelayBattleData); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + battle_data.ToString()+",";
				NotifyCallFromStub(Common.BT2C_RelayBattleData, RmiName_BT2C_RelayBattleData, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.BT2C_RelayBattleData;
				__summary.rmiName = RmiName_BT2C_RelayBattleData;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = BT2C_RelayBattleData(remote, __rmiContext ,battle_data);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_BT2C_RelayBattleData);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.BT2C_RelayBattleData;
				__summary.rmiName = RmiName_BT2C_RelayBattleData;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads the ints player_id and Emoji_Id and calls BT2C_RelayEmoji. Player 2 sending emoji
		/// 5 yields "2,5,".
		/// </summary>
		void ProcessReceivedMessage_BT2C_RelayEmoji(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int player_id;
			Nettention.Proud.Marshaler.Read(__msg, out player_id);
			int Emoji_Id;
			Nettention.Proud.Marshaler.Read(__msg, out Emoji_Id);


			base.core.PostCheckReadMessage(__msg, RmiName_BT2C_RelayEmoji); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + player_id.ToString()+",";
				__memTxt = __memTxt + Emoji_Id.ToString()+",";
				NotifyCallFromStub(Common.BT2C_RelayEmoji, RmiName_BT2C_RelayEmoji, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.BT2C_RelayEmoji;
				__summary.rmiName = RmiName_BT2C_RelayEmoji;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = BT2C_RelayEmoji(remote, __rmiContext ,player_id,Emoji_Id);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_BT2C_RelayEmoji);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.BT2C_RelayEmoji;
				__summary.rmiName = RmiName_BT2C_RelayEmoji;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads only a BattleInfo, with no room ID and no reload count, unlike RelayReloadEnd, and
		/// calls BT2C_RelayReload.
		/// </summary>
		void ProcessReceivedMessage_BT2C_RelayReload(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			MafiaPacket.BattleInfo battle_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_info);


			base.core.PostCheckReadMessage(__msg, RmiName_BT2C_RelayReload); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + battle_info.ToString()+",";
				NotifyCallFromStub(Common.BT2C_RelayReload, RmiName_BT2C_RelayReload, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.BT2C_RelayReload;
				__summary.rmiName = RmiName_BT2C_RelayReload;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = BT2C_RelayReload(remote, __rmiContext ,battle_info);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_BT2C_RelayReload);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.BT2C_RelayReload;
				__summary.rmiName = RmiName_BT2C_RelayReload;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads the same four skill ints as ReSkillStart and routes them to BT2C_RelaySkillStart.
		/// </summary>
		void ProcessReceivedMessage_BT2C_RelaySkillStart(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int player_id;
			Nettention.Proud.Marshaler.Read(__msg, out player_id);
			int unit_id;
			Nettention.Proud.Marshaler.Read(__msg, out unit_id);
			int gun_idx;
			Nettention.Proud.Marshaler.Read(__msg, out gun_idx);
			int skillId;
			Nettention.Proud.Marshaler.Read(__msg, out skillId);


			base.core.PostCheckReadMessage(__msg, RmiName_BT2C_RelaySkillStart); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + player_id.ToString()+",";
				__memTxt = __memTxt + unit_id.ToString()+",";
				__memTxt = __memTxt + gun_idx.ToString()+",";
				__memTxt = __memTxt + skillId.ToString()+",";
				NotifyCallFromStub(Common.BT2C_RelaySkillStart, RmiName_BT2C_RelaySkillStart, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.BT2C_RelaySkillStart;
				__summary.rmiName = RmiName_BT2C_RelaySkillStart;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = BT2C_RelaySkillStart(remote, __rmiContext ,player_id,unit_id,gun_idx,skillId);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_BT2C_RelaySkillStart);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.BT2C_RelaySkillStart;
				__summary.rmiName = RmiName_BT2C_RelaySkillStart;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads the four skill ints and then a SkillRelayDataInfos through MafiaMarshaler. The
		/// structured payload comes last, so its decoding starts right after skillId.
		/// </summary>
		void ProcessReceivedMessage_BT2C_RelaySkillRelayInfo(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			int player_id;
			Nettention.Proud.Marshaler.Read(__msg, out player_id);
			int unit_id;
			Nettention.Proud.Marshaler.Read(__msg, out unit_id);
			int gun_idx;
			Nettention.Proud.Marshaler.Read(__msg, out gun_idx);
			int skillId;
			Nettention.Proud.Marshaler.Read(__msg, out skillId);
			MafiaPacket.SkillRelayDataInfos data;
			MafiaPacket.MafiaMarshaler.Read(__msg, out data);


			base.core.PostCheckReadMessage(__msg, RmiName_BT2C_RelaySkillRelayInfo); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + player_id.ToString()+",";
				__memTxt = __memTxt + unit_id.ToString()+",";
				__memTxt = __memTxt + gun_idx.ToString()+",";
				__memTxt = __memTxt + skillId.ToString()+",";
				// The notify text ends with data's ToString() and a comma, after the four numbers.
				__memTxt = __memTxt + data.ToString()+",";
				NotifyCallFromStub(Common.BT2C_RelaySkillRelayInfo, RmiName_BT2C_RelaySkillRelayInfo, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.BT2C_RelaySkillRelayInfo;
				__summary.rmiName = RmiName_BT2C_RelaySkillRelayInfo;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = BT2C_RelaySkillRelayInfo(remote, __rmiContext ,player_id,unit_id,gun_idx,skillId,data);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_BT2C_RelaySkillRelayInfo);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.BT2C_RelaySkillRelayInfo;
				__summary.rmiName = RmiName_BT2C_RelaySkillRelayInfo;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// Reads a BattleInfo and then a bool bZoom, and calls BT2C_RelayZoomInfo.
		/// </summary>
		void ProcessReceivedMessage_BT2C_RelayZoomInfo(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;

			MafiaPacket.BattleInfo battle_info;
			MafiaPacket.MafiaMarshaler.Read(__msg, out battle_info);
			bool bZoom;
			Nettention.Proud.Marshaler.Read(__msg, out bZoom);


			base.core.PostCheckReadMessage(__msg, RmiName_BT2C_RelayZoomInfo); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				__memTxt = __memTxt + battle_info.ToString()+",";
				// bool.ToString() yields True or False, so the text ends in "True," or "False,".
				__memTxt = __memTxt + bZoom.ToString()+",";
				NotifyCallFromStub(Common.BT2C_RelayZoomInfo, RmiName_BT2C_RelayZoomInfo, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.BT2C_RelayZoomInfo;
				__summary.rmiName = RmiName_BT2C_RelayZoomInfo;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __ret = BT2C_RelayZoomInfo(remote, __rmiContext ,battle_info,bZoom);
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_BT2C_RelayZoomInfo);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.BT2C_RelayZoomInfo;
				__summary.rmiName = RmiName_BT2C_RelayZoomInfo;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}
		/// <summary>
		/// The only RMI here with no arguments. Nothing is read, but the context is still built,
		/// the post-check still runs and the notify text is the empty string.
		/// </summary>
		void ProcessReceivedMessage_ReRTTCheck(Nettention.Proud.Message __msg ,Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
		{
			Nettention.Proud.RmiContext __rmiContext = new Nettention.Proud.RmiContext();
			__rmiContext.sentFrom = pa.RemoteHostID;
			__rmiContext.relayed = pa.IsRelayed;
			__rmiContext.hostTag = hostTag;
			__rmiContext.encryptMode = pa.EncryptMode;
			__rmiContext.compressMode = pa.CompressMode;


			// Runs right after the RmiID, so it sees the message with no parameters consumed.
			base.core.PostCheckReadMessage(__msg, RmiName_ReRTTCheck); 

			if(enableNotifyCallFromStub ) 
			{
				string __memTxt = string.Empty;
				NotifyCallFromStub(Common.ReRTTCheck, RmiName_ReRTTCheck, __memTxt);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
				__summary.rmiID = Common.ReRTTCheck;
				__summary.rmiName = RmiName_ReRTTCheck;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				BeforeRmiInvocation(__summary);
			}
			long __elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// Only the sender and the context reach the handler.
			bool __ret = ReRTTCheck(remote, __rmiContext );
			if(!__ret)
				base.core.ShowNotImplementedRmiWarning(RmiName_ReRTTCheck);
			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
				__summary.rmiID = Common.ReRTTCheck;
				__summary.rmiName = RmiName_ReRTTCheck;
				__summary.hostID = remote;
				__summary.hostTag = hostTag;
				__summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs()-__elapsedTime;
				AfterRmiInvocation(__summary);
			}
		}

		/// <summary>
		/// Reports the RMI IDs this stub handles by returning Common.RmiIDList. Adding an RMI needs
		/// a new entry in that list, a case in the switch in ProcessReceivedMessage, a name
		/// constant and a delegate field, all together.
		/// </summary>
		public override Nettention.Proud.RmiID[] GetRmiIDList
		{
			get {return Common.RmiIDList;}
		}
	}
}
