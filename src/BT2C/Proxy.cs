/*
 * Serializes outgoing calls for a fixed set of remote methods into Proud messages and passes each
 * one to the inherited RmiSend. Every method follows the same path. It creates a Message, copies
 * the simple-packet flag from the attached core, writes that method's RmiID from Common as the
 * header, writes the arguments in parameter order, and then sends. Primitives and strings are
 * written through the Proud marshaler, and game structures through MafiaPacket.MafiaMarshaler.
 * Each remote method has two overloads, one for a single HostID and one for an array, and both
 * build the same message. Whatever reads these messages must take the fields back in exactly the
 * written order and types, so a parameter list here can only change together with that reader.
 */
using System;

namespace BT2C
{
using Nettention.Proud;

/// <summary>
/// represents remote C/S .NET object proxy.
/// </summary>
public class Proxy: RmiProxy
{
	/// <summary>
	/// These are name constants, one for each remote method below plus RmiName_First. The send
	/// methods do not read them. They identify each call by the RmiID values in Common, which they
	/// write into the message and pass to RmiSend.
	/// </summary>
	public const string RmiName_ReplyCMD_Order = "";
	public const string RmiName_StartLoading = "";
	public const string RmiName_BattleStart = "";
	public const string RmiName_ChangeRoomHost = "";
	public const string RmiName_RelayHideStart = "";
	public const string RmiName_RelayHideEnd = "";
	public const string RmiName_RelayStand = "";
	public const string RmiName_RelayReloadEnd = "";
	public const string RmiName_RelayGunSwap = "";
	public const string RmiName_RelayShoot = "";
	public const string RmiName_RelayTaunt = "";
	public const string RmiName_DisconnectFromServer = "";
	public const string RmiName_BuffStart = "";
	public const string RmiName_BuffEnd = "";
	public const string RmiName_BattleEnd = "";
	public const string RmiName_HPSync = "";
	public const string RmiName_SpawnFromServer = "";
	public const string RmiName_DespawnFromServer = "";
	public const string RmiName_PVEEnd = "";
	public const string RmiName_PVENewWave = "";
	public const string RmiName_CancelBattle = "";
	public const string RmiName_ReStartStatusEffect = "";
	public const string RmiName_ReEndStatusEffect = "";
	public const string RmiName_ReSkillStart = "";
	public const string RmiName_ReEndSkill = "";
	public const string RmiName_PlayerDead = "";
	public const string RmiName_PlayerRunaway = "";
	public const string RmiName_ServerErrorInfo = "";
	public const string RmiName_AchievementCount = "";
	public const string RmiName_ReLoadingState = "";
	public const string RmiName_FinishLoadingAllUser = "";
	public const string RmiName_HideReloadResponse = "";
	public const string RmiName_BT2C_RelayBattleData = "";
	public const string RmiName_BT2C_RelayEmoji = "";
	public const string RmiName_BT2C_RelayReload = "";
	public const string RmiName_BT2C_RelaySkillStart = "";
	public const string RmiName_BT2C_RelaySkillRelayInfo = "";
	public const string RmiName_BT2C_RelayZoomInfo = "";
	public const string RmiName_ReRTTCheck = "";
	public const string RmiName_First = "";
	/// <summary>
	/// The constructor takes no arguments and sets no state. Every send method reads the core held
	/// by the RmiProxy base, so that core must be in place before any method here is called.
	/// </summary>
	public Proxy()
	{
	}

	/// <summary>
	/// Sends one string to a single host. The remote is wrapped in a one-element array so that this
	/// overload reaches RmiSend through the same array form as the multicast overload. The bool
	/// returned is exactly what RmiSend reports; nothing here inspects or changes it.
	/// </summary>
	public bool ReplyCMD_Order(HostID remote, RmiContext rmiContext, System.String OrderMsg)
	{
		// A new Message is built on every call and is never reused across calls, so two sends
		// never share a buffer.
		Message __msg = new Message();
		// The flag is read from the core on each call rather than stored in the proxy, so a change
		// to the core's packet mode applies to the next message built. Every method in this class
		// repeats this step before writing anything.
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReplyCMD_Order;
		// The RmiID goes first, ahead of all arguments, and the arguments are appended after it.
		// The same ID is passed again to RmiSend as its own argument, so the header and that
		// argument must name the same entry in Common.
		__msg.Write(__rmiID);
		// The argument is written as given. The string is not checked or trimmed here before
		// marshaling.
		Nettention.Proud.Marshaler.Write(__msg, OrderMsg);
		// The fifth argument repeats Common.ReplyCMD_Order. If someone edits one use and not the
		// other, the ID written into the message and the ID handed to RmiSend will disagree.
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.ReplyCMD_Order);
	}

	/// <summary>
	/// Multicast form that passes the caller's array directly to RmiSend, so one message is built
	/// for all listed hosts. The array is not checked here for null, empty or duplicate entries.
	/// </summary>
	public bool ReplyCMD_Order(HostID[] remotes, RmiContext rmiContext, System.String OrderMsg)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReplyCMD_Order;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, OrderMsg);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.ReplyCMD_Order);
	}

	/// <summary>
	/// The fields go out in this order: the player id as Int32, the room host user id as UInt64,
	/// and then three MafiaPacket structures. A reader must consume them in the same sequence and
	/// widths, or every later field is misread.
	/// </summary>
	public bool StartLoading(HostID remote, RmiContext rmiContext, System.Int32 userPlayerID, System.UInt64 RoomHost_UserID, MafiaPacket.LoadingInfo loading_info, MafiaPacket.PlayerSpawnInfos spawninfo, MafiaPacket.WaveInfo waveinfo)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.StartLoading;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, userPlayerID);
		Nettention.Proud.Marshaler.Write(__msg, RoomHost_UserID);
		// Game structures use MafiaMarshaler while primitives use the Proud marshaler. Mixing the
		// two in one message works because both append to the same Message in call order, so the
		// sequence of these Write calls is the wire layout.
		MafiaPacket.MafiaMarshaler.Write(__msg, loading_info);
		MafiaPacket.MafiaMarshaler.Write(__msg, spawninfo);
		// WaveInfo is the last field here. It is also the only payload of PVENewWave, so the same
		// structure type is sent both at loading time and on a new wave.
		MafiaPacket.MafiaMarshaler.Write(__msg, waveinfo);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.StartLoading);
	}

	/// <summary>
	/// This overload sends the same payload as the single-host StartLoading; only the destination
	/// list passed to RmiSend differs.
	/// </summary>
	public bool StartLoading(HostID[] remotes, RmiContext rmiContext, System.Int32 userPlayerID, System.UInt64 RoomHost_UserID, MafiaPacket.LoadingInfo loading_info, MafiaPacket.PlayerSpawnInfos spawninfo, MafiaPacket.WaveInfo waveinfo)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.StartLoading;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, userPlayerID);
		Nettention.Proud.Marshaler.Write(__msg, RoomHost_UserID);
		MafiaPacket.MafiaMarshaler.Write(__msg, loading_info);
		MafiaPacket.MafiaMarshaler.Write(__msg, spawninfo);
		MafiaPacket.MafiaMarshaler.Write(__msg, waveinfo);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.StartLoading);
	}

	/// <summary>
	/// The payload is two game structures, the start info followed by the parameters, with no room
	/// id or primitive fields. Reordering the two Write calls would make the reader decode each
	/// structure from the other's bytes.
	/// </summary>
	public bool BattleStart(HostID remote, RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info, MafiaPacket.BattleStartParam battle_start_param)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BattleStart;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_start_info);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_start_param);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.BattleStart);
	}

	/// <summary>
	/// Multicast form of BattleStart with the same two-structure layout.
	/// </summary>
	public bool BattleStart(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info, MafiaPacket.BattleStartParam battle_start_param)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BattleStart;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_start_info);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_start_param);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.BattleStart);
	}

	/// <summary>
	/// RoomHost_UserID is an Int32 here and goes through the Int32 overload. StartLoading sends a
	/// parameter with the same name as UInt64. A caller holding a UInt64 id must keep it within
	/// Int32 range to use this call; for example, 3000000000 does not fit.
	/// </summary>
	public bool ChangeRoomHost(HostID remote, RmiContext rmiContext, System.Int32 RoomHost_UserID)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ChangeRoomHost;
		__msg.Write(__rmiID);
		// This is the only field after the header, so the message is the RmiID followed by one
		// Int32.
		Nettention.Proud.Marshaler.Write(__msg, RoomHost_UserID);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.ChangeRoomHost);
	}

	/// <summary>
	/// Multicast form of ChangeRoomHost. It carries the same Int32 field and has the same range
	/// limit as the single-host overload.
	/// </summary>
	public bool ChangeRoomHost(HostID[] remotes, RmiContext rmiContext, System.Int32 RoomHost_UserID)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ChangeRoomHost;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, RoomHost_UserID);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.ChangeRoomHost);
	}

	/// <summary>
	/// Writes the room id string first and then the BattleInfo. RelayHideEnd and RelayStand have
	/// the same signature and the same layout, so only the RmiID in the header tells the three
	/// messages apart.
	/// </summary>
	public bool RelayHideStart(HostID remote, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayHideStart;
		__msg.Write(__rmiID);
		// room_id is not validated here. Whatever string the caller passes is marshaled as it is,
		// ahead of the structure.
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.RelayHideStart);
	}

	/// <summary>
	/// Multicast form of RelayHideStart with the same room-id-then-BattleInfo layout.
	/// </summary>
	public bool RelayHideStart(HostID[] remotes, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayHideStart;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.RelayHideStart);
	}

	/// <summary>
	/// Same layout as RelayHideStart under a different RmiID. Sending with the wrong one of these
	/// methods is not detectable from the payload.
	/// </summary>
	public bool RelayHideEnd(HostID remote, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayHideEnd;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.RelayHideEnd);
	}

	/// <summary>
	/// Multicast form of RelayHideEnd.
	/// </summary>
	public bool RelayHideEnd(HostID[] remotes, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayHideEnd;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.RelayHideEnd);
	}

	/// <summary>
	/// Third member of the room-id-plus-BattleInfo family, identified only by Common.RelayStand.
	/// </summary>
	public bool RelayStand(HostID remote, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayStand;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.RelayStand);
	}

	/// <summary>
	/// Multicast form of RelayStand.
	/// </summary>
	public bool RelayStand(HostID[] remotes, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayStand;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.RelayStand);
	}

	/// <summary>
	/// Writes the room id, then the BattleInfo, then an Int32 reload count last. HideReloadResponse
	/// further down writes this identical layout under its own RmiID.
	/// </summary>
	public bool RelayReloadEnd(HostID remote, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info, System.Int32 reload_count)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayReloadEnd;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		// The count is sent as given, with no lower or upper bound applied in this method.
		Nettention.Proud.Marshaler.Write(__msg, reload_count);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.RelayReloadEnd);
	}

	/// <summary>
	/// Multicast form of RelayReloadEnd with the count written last.
	/// </summary>
	public bool RelayReloadEnd(HostID[] remotes, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info, System.Int32 reload_count)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayReloadEnd;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		Nettention.Proud.Marshaler.Write(__msg, reload_count);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.RelayReloadEnd);
	}

	/// <summary>
	/// Writes the same first two fields as the other relay calls, followed by gun_index as an
	/// Int32. No range check is made here, so a negative or out-of-range index reaches the receiver
	/// unchanged.
	/// </summary>
	public bool RelayGunSwap(HostID remote, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info, System.Int32 gun_index)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayGunSwap;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		Nettention.Proud.Marshaler.Write(__msg, gun_index);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.RelayGunSwap);
	}

	/// <summary>
	/// Multicast form of RelayGunSwap.
	/// </summary>
	public bool RelayGunSwap(HostID[] remotes, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info, System.Int32 gun_index)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayGunSwap;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		Nettention.Proud.Marshaler.Write(__msg, gun_index);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.RelayGunSwap);
	}

	/// <summary>
	/// Adds a BulletInfo after the room id and BattleInfo. This makes it the one relay call whose
	/// third field is a game structure rather than a primitive.
	/// </summary>
	public bool RelayShoot(HostID remote, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info, MafiaPacket.BulletInfo bullet_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayShoot;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		// BulletInfo is written through its own MafiaMarshaler overload, chosen by the static type
		// of bullet_info.
		MafiaPacket.MafiaMarshaler.Write(__msg, bullet_info);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.RelayShoot);
	}

	/// <summary>
	/// Multicast form of RelayShoot.
	/// </summary>
	public bool RelayShoot(HostID[] remotes, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info, MafiaPacket.BulletInfo bullet_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayShoot;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		MafiaPacket.MafiaMarshaler.Write(__msg, bullet_info);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.RelayShoot);
	}

	/// <summary>
	/// Writes two values of the same BattleInfo type, battle_info followed by vs_battle_info.
	/// Because the types match, a call site that swaps the two arguments still compiles, and the
	/// swap cannot be seen in the bytes.
	/// </summary>
	public bool RelayTaunt(HostID remote, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info, MafiaPacket.BattleInfo vs_battle_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayTaunt;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		MafiaPacket.MafiaMarshaler.Write(__msg, vs_battle_info);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.RelayTaunt);
	}

	/// <summary>
	/// Multicast form of RelayTaunt, with the same order of the two BattleInfo values.
	/// </summary>
	public bool RelayTaunt(HostID[] remotes, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info, MafiaPacket.BattleInfo vs_battle_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.RelayTaunt;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		MafiaPacket.MafiaMarshaler.Write(__msg, vs_battle_info);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.RelayTaunt);
	}

	/// <summary>
	/// Writes two UInt64 user ids, then the room id string, then an Int32 code. This class gives no
	/// meaning to the code values; it only carries the number.
	/// </summary>
	public bool DisconnectFromServer(HostID remote, RmiContext rmiContext, System.UInt64 user_id, System.UInt64 vs_user_id, System.String room_id, System.Int32 code)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.DisconnectFromServer;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, user_id);
		Nettention.Proud.Marshaler.Write(__msg, vs_user_id);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		// The code is written last, after the string, so a reader has to consume the
		// variable-length room id before it can reach this number.
		Nettention.Proud.Marshaler.Write(__msg, code);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.DisconnectFromServer);
	}

	/// <summary>
	/// Multicast form of DisconnectFromServer.
	/// </summary>
	public bool DisconnectFromServer(HostID[] remotes, RmiContext rmiContext, System.UInt64 user_id, System.UInt64 vs_user_id, System.String room_id, System.Int32 code)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.DisconnectFromServer;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, user_id);
		Nettention.Proud.Marshaler.Write(__msg, vs_user_id);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		Nettention.Proud.Marshaler.Write(__msg, code);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.DisconnectFromServer);
	}

	/// <summary>
	/// Writes the user id, room id, type and level in that order. user_id is an Int32 here, unlike
	/// the UInt64 user ids in DisconnectFromServer, so the same kind of id travels at different
	/// widths in different calls.
	/// </summary>
	public bool BuffStart(HostID remote, RmiContext rmiContext, System.Int32 user_id, System.String room_id, System.Int32 type, System.Int32 level)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BuffStart;
		__msg.Write(__rmiID);
		// The Int32 user id comes before the string, whereas the room-based relay calls put the
		// room id first.
		Nettention.Proud.Marshaler.Write(__msg, user_id);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		Nettention.Proud.Marshaler.Write(__msg, type);
		Nettention.Proud.Marshaler.Write(__msg, level);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.BuffStart);
	}

	/// <summary>
	/// Multicast form of BuffStart.
	/// </summary>
	public bool BuffStart(HostID[] remotes, RmiContext rmiContext, System.Int32 user_id, System.String room_id, System.Int32 type, System.Int32 level)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BuffStart;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, user_id);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		Nettention.Proud.Marshaler.Write(__msg, type);
		Nettention.Proud.Marshaler.Write(__msg, level);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.BuffStart);
	}

	/// <summary>
	/// BuffEnd has the same four-field layout as BuffStart and differs only by its RmiID.
	/// </summary>
	public bool BuffEnd(HostID remote, RmiContext rmiContext, System.Int32 user_id, System.String room_id, System.Int32 type, System.Int32 level)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BuffEnd;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, user_id);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		Nettention.Proud.Marshaler.Write(__msg, type);
		Nettention.Proud.Marshaler.Write(__msg, level);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.BuffEnd);
	}

	/// <summary>
	/// Multicast form of BuffEnd.
	/// </summary>
	public bool BuffEnd(HostID[] remotes, RmiContext rmiContext, System.Int32 user_id, System.String room_id, System.Int32 type, System.Int32 level)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BuffEnd;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, user_id);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		Nettention.Proud.Marshaler.Write(__msg, type);
		Nettention.Proud.Marshaler.Write(__msg, level);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.BuffEnd);
	}

	/// <summary>
	/// The whole result travels in one BattleEndInfo. PVEEnd sends the same structure type under a
	/// different RmiID, so the receiver tells the two kinds of ending apart only by the header.
	/// </summary>
	public bool BattleEnd(HostID remote, RmiContext rmiContext, MafiaPacket.BattleEndInfo end_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BattleEnd;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, end_info);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.BattleEnd);
	}

	/// <summary>
	/// Multicast form of BattleEnd.
	/// </summary>
	public bool BattleEnd(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleEndInfo end_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BattleEnd;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, end_info);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.BattleEnd);
	}

	/// <summary>
	/// Writes the room id and then an HPInfo structure. The method performs no calculation on the
	/// values; it only serializes them.
	/// </summary>
	public bool HPSync(HostID remote, RmiContext rmiContext, System.String room_id, MafiaPacket.HPInfo hp_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.HPSync;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, hp_info);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.HPSync);
	}

	/// <summary>
	/// Multicast form of HPSync.
	/// </summary>
	public bool HPSync(HostID[] remotes, RmiContext rmiContext, System.String room_id, MafiaPacket.HPInfo hp_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.HPSync;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, hp_info);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.HPSync);
	}

	/// <summary>
	/// Writes the room id, then a SpawnInfo structure.
	/// </summary>
	public bool SpawnFromServer(HostID remote, RmiContext rmiContext, System.String room_id, MafiaPacket.SpawnInfo spawn_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.SpawnFromServer;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		// The MafiaMarshaler overload is picked by the static type SpawnInfo. DespawnFromServer
		// below passes a different type through a parameter with the same name.
		MafiaPacket.MafiaMarshaler.Write(__msg, spawn_info);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.SpawnFromServer);
	}

	/// <summary>
	/// Multicast form of SpawnFromServer.
	/// </summary>
	public bool SpawnFromServer(HostID[] remotes, RmiContext rmiContext, System.String room_id, MafiaPacket.SpawnInfo spawn_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.SpawnFromServer;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, spawn_info);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.SpawnFromServer);
	}

	/// <summary>
	/// The parameter is named spawn_info, but its type is SpawnedContextInfo, not SpawnInfo. As a
	/// result, it is written through a different MafiaMarshaler overload than SpawnFromServer uses.
	/// </summary>
	public bool DespawnFromServer(HostID remote, RmiContext rmiContext, System.String room_id, MafiaPacket.SpawnedContextInfo spawn_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.DespawnFromServer;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, spawn_info);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.DespawnFromServer);
	}

	/// <summary>
	/// Multicast form of DespawnFromServer.
	/// </summary>
	public bool DespawnFromServer(HostID[] remotes, RmiContext rmiContext, System.String room_id, MafiaPacket.SpawnedContextInfo spawn_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.DespawnFromServer;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, spawn_info);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.DespawnFromServer);
	}

	/// <summary>
	/// Uses the same BattleEndInfo layout as BattleEnd but sends it under Common.PVEEnd.
	/// </summary>
	public bool PVEEnd(HostID remote, RmiContext rmiContext, MafiaPacket.BattleEndInfo end_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.PVEEnd;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, end_info);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.PVEEnd);
	}

	/// <summary>
	/// Multicast form of PVEEnd.
	/// </summary>
	public bool PVEEnd(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleEndInfo end_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.PVEEnd;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, end_info);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.PVEEnd);
	}

	/// <summary>
	/// The only field is a WaveInfo, which is the same type StartLoading carries as its last field.
	/// </summary>
	public bool PVENewWave(HostID remote, RmiContext rmiContext, MafiaPacket.WaveInfo wave_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.PVENewWave;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, wave_info);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.PVENewWave);
	}

	/// <summary>
	/// Multicast form of PVENewWave.
	/// </summary>
	public bool PVENewWave(HostID[] remotes, RmiContext rmiContext, MafiaPacket.WaveInfo wave_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.PVENewWave;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, wave_info);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.PVENewWave);
	}

	/// <summary>
	/// Writes the room id and then an Int32 code, which is the same tail as DisconnectFromServer
	/// but without the two user ids.
	/// </summary>
	public bool CancelBattle(HostID remote, RmiContext rmiContext, System.String room_id, System.Int32 code)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.CancelBattle;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		Nettention.Proud.Marshaler.Write(__msg, code);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.CancelBattle);
	}

	/// <summary>
	/// Multicast form of CancelBattle.
	/// </summary>
	public bool CancelBattle(HostID[] remotes, RmiContext rmiContext, System.String room_id, System.Int32 code)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.CancelBattle;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		Nettention.Proud.Marshaler.Write(__msg, code);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.CancelBattle);
	}

	/// <summary>
	/// Several targets travel together in one StatusEffectTargetInfos structure rather than in one
	/// call per target. ReEndStatusEffect uses the identical layout.
	/// </summary>
	public bool ReStartStatusEffect(HostID remote, RmiContext rmiContext, MafiaPacket.StatusEffectTargetInfos statustargetInfos)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReStartStatusEffect;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, statustargetInfos);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.ReStartStatusEffect);
	}

	/// <summary>
	/// Multicast form of ReStartStatusEffect.
	/// </summary>
	public bool ReStartStatusEffect(HostID[] remotes, RmiContext rmiContext, MafiaPacket.StatusEffectTargetInfos statustargetInfos)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReStartStatusEffect;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, statustargetInfos);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.ReStartStatusEffect);
	}

	/// <summary>
	/// Same single-structure layout as ReStartStatusEffect under its own RmiID.
	/// </summary>
	public bool ReEndStatusEffect(HostID remote, RmiContext rmiContext, MafiaPacket.StatusEffectTargetInfos statustargetInfos)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReEndStatusEffect;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, statustargetInfos);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.ReEndStatusEffect);
	}

	/// <summary>
	/// Multicast form of ReEndStatusEffect.
	/// </summary>
	public bool ReEndStatusEffect(HostID[] remotes, RmiContext rmiContext, MafiaPacket.StatusEffectTargetInfos statustargetInfos)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReEndStatusEffect;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, statustargetInfos);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.ReEndStatusEffect);
	}

	/// <summary>
	/// Writes four Int32 fields in a fixed order: player, unit, gun index, skill. Because all four
	/// share a type, a call site that transposes them compiles, and the receiver then reads the
	/// wrong values. ReEndSkill and BT2C_RelaySkillStart use this exact layout.
	/// </summary>
	public bool ReSkillStart(HostID remote, RmiContext rmiContext, System.Int32 player_id, System.Int32 unit_id, System.Int32 gun_idx, System.Int32 skillId)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReSkillStart;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		Nettention.Proud.Marshaler.Write(__msg, unit_id);
		Nettention.Proud.Marshaler.Write(__msg, gun_idx);
		Nettention.Proud.Marshaler.Write(__msg, skillId);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.ReSkillStart);
	}

	/// <summary>
	/// Multicast form of ReSkillStart.
	/// </summary>
	public bool ReSkillStart(HostID[] remotes, RmiContext rmiContext, System.Int32 player_id, System.Int32 unit_id, System.Int32 gun_idx, System.Int32 skillId)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReSkillStart;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		Nettention.Proud.Marshaler.Write(__msg, unit_id);
		Nettention.Proud.Marshaler.Write(__msg, gun_idx);
		Nettention.Proud.Marshaler.Write(__msg, skillId);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.ReSkillStart);
	}

	/// <summary>
	/// Same four-Int32 layout as ReSkillStart, distinguished only by Common.ReEndSkill.
	/// </summary>
	public bool ReEndSkill(HostID remote, RmiContext rmiContext, System.Int32 player_id, System.Int32 unit_id, System.Int32 gun_idx, System.Int32 skillId)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReEndSkill;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		Nettention.Proud.Marshaler.Write(__msg, unit_id);
		Nettention.Proud.Marshaler.Write(__msg, gun_idx);
		Nettention.Proud.Marshaler.Write(__msg, skillId);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.ReEndSkill);
	}

	/// <summary>
	/// Multicast form of ReEndSkill.
	/// </summary>
	public bool ReEndSkill(HostID[] remotes, RmiContext rmiContext, System.Int32 player_id, System.Int32 unit_id, System.Int32 gun_idx, System.Int32 skillId)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReEndSkill;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		Nettention.Proud.Marshaler.Write(__msg, unit_id);
		Nettention.Proud.Marshaler.Write(__msg, gun_idx);
		Nettention.Proud.Marshaler.Write(__msg, skillId);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.ReEndSkill);
	}

	/// <summary>
	/// The payload is the RmiID plus one Int32 player id. PlayerRunaway has the same shape, so the
	/// header alone separates a death from a runaway.
	/// </summary>
	public bool PlayerDead(HostID remote, RmiContext rmiContext, System.Int32 player_id)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.PlayerDead;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.PlayerDead);
	}

	/// <summary>
	/// Multicast form of PlayerDead.
	/// </summary>
	public bool PlayerDead(HostID[] remotes, RmiContext rmiContext, System.Int32 player_id)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.PlayerDead;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.PlayerDead);
	}

	/// <summary>
	/// Same single-Int32 layout as PlayerDead under Common.PlayerRunaway.
	/// </summary>
	public bool PlayerRunaway(HostID remote, RmiContext rmiContext, System.Int32 player_id)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.PlayerRunaway;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.PlayerRunaway);
	}

	/// <summary>
	/// Multicast form of PlayerRunaway.
	/// </summary>
	public bool PlayerRunaway(HostID[] remotes, RmiContext rmiContext, System.Int32 player_id)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.PlayerRunaway;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.PlayerRunaway);
	}

	/// <summary>
	/// Writes the numeric error code before the message string. Both values are passed through
	/// unchanged, and the error message is not checked here.
	/// </summary>
	public bool ServerErrorInfo(HostID remote, RmiContext rmiContext, System.Int32 error_code, System.String error_message)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ServerErrorInfo;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, error_code);
		Nettention.Proud.Marshaler.Write(__msg, error_message);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.ServerErrorInfo);
	}

	/// <summary>
	/// Multicast form of ServerErrorInfo.
	/// </summary>
	public bool ServerErrorInfo(HostID[] remotes, RmiContext rmiContext, System.Int32 error_code, System.String error_message)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ServerErrorInfo;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, error_code);
		Nettention.Proud.Marshaler.Write(__msg, error_message);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.ServerErrorInfo);
	}

	/// <summary>
	/// Writes two Int32 fields, an id and then a count. The count is written as given; nothing here
	/// accumulates it across calls.
	/// </summary>
	public bool AchievementCount(HostID remote, RmiContext rmiContext, System.Int32 _id, System.Int32 count)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.AchievementCount;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, _id);
		Nettention.Proud.Marshaler.Write(__msg, count);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.AchievementCount);
	}

	/// <summary>
	/// Multicast form of AchievementCount.
	/// </summary>
	public bool AchievementCount(HostID[] remotes, RmiContext rmiContext, System.Int32 _id, System.Int32 count)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.AchievementCount;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, _id);
		Nettention.Proud.Marshaler.Write(__msg, count);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.AchievementCount);
	}

	/// <summary>
	/// Percentage is sent exactly as given. Nothing here clamps it to 0 through 100, so a value of
	/// 120 arrives as 120 and a value of -5 arrives as -5.
	/// </summary>
	public bool ReLoadingState(HostID remote, RmiContext rmiContext, System.Int32 player_id, System.Int32 Percentage)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReLoadingState;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		Nettention.Proud.Marshaler.Write(__msg, Percentage);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.ReLoadingState);
	}

	/// <summary>
	/// Multicast form of ReLoadingState.
	/// </summary>
	public bool ReLoadingState(HostID[] remotes, RmiContext rmiContext, System.Int32 player_id, System.Int32 Percentage)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReLoadingState;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		Nettention.Proud.Marshaler.Write(__msg, Percentage);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.ReLoadingState);
	}

	/// <summary>
	/// The only field is a UInt64 value. This method does not define its unit or epoch; it only
	/// carries the number written by the caller.
	/// </summary>
	public bool FinishLoadingAllUser(HostID remote, RmiContext rmiContext, System.UInt64 loding_finnishTime)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.FinishLoadingAllUser;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, loding_finnishTime);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.FinishLoadingAllUser);
	}

	/// <summary>
	/// Multicast form of FinishLoadingAllUser.
	/// </summary>
	public bool FinishLoadingAllUser(HostID[] remotes, RmiContext rmiContext, System.UInt64 loding_finnishTime)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.FinishLoadingAllUser;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, loding_finnishTime);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.FinishLoadingAllUser);
	}

	/// <summary>
	/// Writes the room id, the BattleInfo and an Int32 reload count, the same order as
	/// RelayReloadEnd, under its own RmiID.
	/// </summary>
	public bool HideReloadResponse(HostID remote, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info, System.Int32 reload_count)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.HideReloadResponse;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		Nettention.Proud.Marshaler.Write(__msg, reload_count);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.HideReloadResponse);
	}

	/// <summary>
	/// Multicast form of HideReloadResponse.
	/// </summary>
	public bool HideReloadResponse(HostID[] remotes, RmiContext rmiContext, System.String room_id, MafiaPacket.BattleInfo battle_info, System.Int32 reload_count)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.HideReloadResponse;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, room_id);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		Nettention.Proud.Marshaler.Write(__msg, reload_count);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.HideReloadResponse);
	}

	/// <summary>
	/// Carries a single BattleData structure, with no room id or player fields written alongside
	/// it.
	/// </summary>
	public bool BT2C_RelayBattleData(HostID remote, RmiContext rmiContext, MafiaPacket.BattleData battle_data)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BT2C_RelayBattleData;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_data);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.BT2C_RelayBattleData);
	}

	/// <summary>
	/// Multicast form of BT2C_RelayBattleData.
	/// </summary>
	public bool BT2C_RelayBattleData(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleData battle_data)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BT2C_RelayBattleData;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_data);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.BT2C_RelayBattleData);
	}

	/// <summary>
	/// Writes two Int32 fields, the player id followed by the emoji id.
	/// </summary>
	public bool BT2C_RelayEmoji(HostID remote, RmiContext rmiContext, System.Int32 player_id, System.Int32 Emoji_Id)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BT2C_RelayEmoji;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		Nettention.Proud.Marshaler.Write(__msg, Emoji_Id);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.BT2C_RelayEmoji);
	}

	/// <summary>
	/// Multicast form of BT2C_RelayEmoji.
	/// </summary>
	public bool BT2C_RelayEmoji(HostID[] remotes, RmiContext rmiContext, System.Int32 player_id, System.Int32 Emoji_Id)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BT2C_RelayEmoji;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		Nettention.Proud.Marshaler.Write(__msg, Emoji_Id);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.BT2C_RelayEmoji);
	}

	/// <summary>
	/// Unlike RelayReloadEnd, this call carries only the BattleInfo, with no room id and no reload
	/// count.
	/// </summary>
	public bool BT2C_RelayReload(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BT2C_RelayReload;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.BT2C_RelayReload);
	}

	/// <summary>
	/// Multicast form of BT2C_RelayReload.
	/// </summary>
	public bool BT2C_RelayReload(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BT2C_RelayReload;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.BT2C_RelayReload);
	}

	/// <summary>
	/// Uses the same four-Int32 layout as ReSkillStart and ReEndSkill, sent under
	/// Common.BT2C_RelaySkillStart.
	/// </summary>
	public bool BT2C_RelaySkillStart(HostID remote, RmiContext rmiContext, System.Int32 player_id, System.Int32 unit_id, System.Int32 gun_idx, System.Int32 skillId)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BT2C_RelaySkillStart;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		Nettention.Proud.Marshaler.Write(__msg, unit_id);
		Nettention.Proud.Marshaler.Write(__msg, gun_idx);
		Nettention.Proud.Marshaler.Write(__msg, skillId);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.BT2C_RelaySkillStart);
	}

	/// <summary>
	/// Multicast form of BT2C_RelaySkillStart.
	/// </summary>
	public bool BT2C_RelaySkillStart(HostID[] remotes, RmiContext rmiContext, System.Int32 player_id, System.Int32 unit_id, System.Int32 gun_idx, System.Int32 skillId)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BT2C_RelaySkillStart;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		Nettention.Proud.Marshaler.Write(__msg, unit_id);
		Nettention.Proud.Marshaler.Write(__msg, gun_idx);
		Nettention.Proud.Marshaler.Write(__msg, skillId);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.BT2C_RelaySkillStart);
	}

	/// <summary>
	/// Writes the same four Int32 fields as BT2C_RelaySkillStart, then appends a
	/// SkillRelayDataInfos structure as the final field.
	/// </summary>
	public bool BT2C_RelaySkillRelayInfo(HostID remote, RmiContext rmiContext, System.Int32 player_id, System.Int32 unit_id, System.Int32 gun_idx, System.Int32 skillId, MafiaPacket.SkillRelayDataInfos data)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BT2C_RelaySkillRelayInfo;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		Nettention.Proud.Marshaler.Write(__msg, unit_id);
		Nettention.Proud.Marshaler.Write(__msg, gun_idx);
		Nettention.Proud.Marshaler.Write(__msg, skillId);
		// The structure comes after all four integers, so a reader must consume those integers
		// first to reach it.
		MafiaPacket.MafiaMarshaler.Write(__msg, data);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.BT2C_RelaySkillRelayInfo);
	}

	/// <summary>
	/// Multicast form of BT2C_RelaySkillRelayInfo.
	/// </summary>
	public bool BT2C_RelaySkillRelayInfo(HostID[] remotes, RmiContext rmiContext, System.Int32 player_id, System.Int32 unit_id, System.Int32 gun_idx, System.Int32 skillId, MafiaPacket.SkillRelayDataInfos data)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BT2C_RelaySkillRelayInfo;
		__msg.Write(__rmiID);
		Nettention.Proud.Marshaler.Write(__msg, player_id);
		Nettention.Proud.Marshaler.Write(__msg, unit_id);
		Nettention.Proud.Marshaler.Write(__msg, gun_idx);
		Nettention.Proud.Marshaler.Write(__msg, skillId);
		MafiaPacket.MafiaMarshaler.Write(__msg, data);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.BT2C_RelaySkillRelayInfo);
	}

	/// <summary>
	/// The structure is written first and the Boolean second. This reverses the pattern elsewhere
	/// in this class, where primitives precede structures, and the reader must follow this exact
	/// order.
	/// </summary>
	public bool BT2C_RelayZoomInfo(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, System.Boolean bZoom)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BT2C_RelayZoomInfo;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		// bZoom goes through the Proud marshaler's Boolean overload as the last field.
		Nettention.Proud.Marshaler.Write(__msg, bZoom);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.BT2C_RelayZoomInfo);
	}

	/// <summary>
	/// Multicast form of BT2C_RelayZoomInfo.
	/// </summary>
	public bool BT2C_RelayZoomInfo(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, System.Boolean bZoom)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.BT2C_RelayZoomInfo;
		__msg.Write(__rmiID);
		MafiaPacket.MafiaMarshaler.Write(__msg, battle_info);
		Nettention.Proud.Marshaler.Write(__msg, bZoom);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.BT2C_RelayZoomInfo);
	}

	/// <summary>
	/// The message holds only the RmiID, with no arguments. It still receives the core's
	/// packet-mode flag and passes through RmiSend like every other call.
	/// </summary>
	public bool ReRTTCheck(HostID remote, RmiContext rmiContext)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReRTTCheck;
		__msg.Write(__rmiID);
		return RmiSend(new HostID[1] { remote }, rmiContext, __msg, string.Empty, Common.ReRTTCheck);
	}

	/// <summary>
	/// Multicast form of ReRTTCheck with the same header-only message.
	/// </summary>
	public bool ReRTTCheck(HostID[] remotes, RmiContext rmiContext)
	{
		Message __msg = new Message();
		__msg.SimplePacketMode = this.core.IsSimplePacketMode();
		RmiID __rmiID = Common.ReRTTCheck;
		__msg.Write(__rmiID);
		return RmiSend(remotes, rmiContext, __msg, string.Empty, Common.ReRTTCheck);
	}

	/// <summary>
	/// Overrides the base hook so that it reports Common.RmiIDList. This keeps the reported list
	/// and the IDs written by every send method coming from the same class.
	/// </summary>
	public override RmiID[] GetRmiIDList()
	{
		return Common.RmiIDList;
	}
}
}
