/*
 * Sends the local client's battle actions to the battle server as ProudNet RMI calls, one public
 * method per message. Every method reaches the network through the proxy on the BattleServerClient
 * singleton, and most server-bound calls carry the room id from that singleton's shared
 * battleStartInfo plus a player/unit pair built by GetUnitBattleInfo. Join comes before Ready: the
 * PVE join writes a room id into the shared start info, and SendPVEReady later copies it. Methods
 * with a p2p flag choose between a relay through the server with FastEncryptedReliableSend and a
 * direct send to the P2P group host with ReliableSend.
 */
using UnityEngine;

using Nettention.Proud;
using MafiaDebug;
using MafiaPacket;

using System;
using System.Collections.Generic;

using Debug = MafiaDebug.Debug;

public class BattlePlayerSendPacketHandler : MonoBehaviour {

	/// <summary>
	/// Copies only the owning player's id and the unit's id into a fresh BattleInfo. The chain
	/// unit.player.playerInfo.playerData must be fully populated, or the access throws before any
	/// packet is sent.
	/// </summary>
	private BattleInfo GetUnitBattleInfo(Unit unit)
	{
		BattleInfo battleInfo = new BattleInfo();
		
		battleInfo.player_id = unit.player.playerInfo.playerData.player_id;
		battleInfo.unit_id = unit.unitBaseInfo.nUnitId;
		
		return battleInfo;
	}
	
	/// <summary>
	/// Joins with the shared battleStartInfo as it stands, so its room and user fields must already
	/// be filled before this call; the caller supplies map and mode in battleOption.
	/// </summary>
	public void SendJoin ( BattleOptionInfo battleOption )
	{
		Debug.Log(Debug.Type.Matching ,"Battle Server SendJoin");
		
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.Join( 	HostID.HostID_Server,
																		RmiContext.FastEncryptedReliableSend,
																		Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo,
																		battleOption
																	);	

	}
	
	/// <summary>
	/// Ready carries the same shared battleStartInfo, so it names the room joined by the preceding
	/// SendJoin.
	/// </summary>
	public void SendReady ()
	{		
		Debug.Log(Debug.Type.Matching ,"Battle Server SendReady");
		
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.Ready(	HostID.HostID_Server,
																		RmiContext.FastEncryptedReliableSend,
																		Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo
																	);		
	}
	
	/// <summary>
	/// Hide start, hide end and stand each carry the room id plus the unit's player/unit pair, and
	/// differ only in the RMI they invoke.
	/// </summary>
	public void SendHideStart(Unit unit)
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.HideStart(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id,
			GetUnitBattleInfo(unit)
		);
	}
	
	public void SendHideEnd(Unit unit)
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.HideEnd(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id,
			GetUnitBattleInfo(unit)
		);
	}
	
	public void SendStand(Unit unit)
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.Stand(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id,
			GetUnitBattleInfo(unit)
		);
	}

	/// <summary>
	/// reloadCount is passed through unchanged, together with the room id and the unit pair.
	/// </summary>
	public void SendReloadEnd( Unit unit, int reloadCount )
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.ReloadEnd(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id,
			GetUnitBattleInfo(unit),
			reloadCount
		);
	}	
	
	/// <summary>
	/// Unlike the neighbouring unit messages, this one carries no room id; the server receives only
	/// the unit pair and the count.
	/// </summary>
	public void SendHideReload( Unit unit, int reloadCount )
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.HideReload(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			GetUnitBattleInfo(unit),
			reloadCount
		);
	}	
	
	/// <summary>
	/// gun_id is cast from uint to int for the RMI, so values above int.MaxValue wrap negative; for
	/// example, 4294967295 becomes -1.
	/// </summary>
	public void SendGunSwap(Unit unit, uint gun_id)
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.GunSwap(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id,
			GetUnitBattleInfo(unit),
			(int)gun_id
		);
	}

	/// <summary>
	/// The debug line reads bullet_info.unit_list[0] after the send. Callers must pass at least one
	/// target unit, or that index throws once the packet has already gone out.
	/// </summary>
	public void SendShoot( Unit unit, BulletInfo bullet_info )
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.Shoot(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id,
			GetUnitBattleInfo(unit),
			bullet_info
		);

		Debug.Log(Debug.Type.DefenceType, "   defenceType : " + bullet_info.unit_list[0].defense_type);
	}
	
	/// <summary>
	/// No unit is involved here: the team, the spawn type (sent as its enum's integer value) and
	/// the spawn id go out with the room id.
	/// </summary>
	public void SendSpawn(int team_id, SpawnTypeEnum spawn_type_enum, int spawn_id)
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.Spawn(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id,
			team_id,
			(int)spawn_type_enum,
			spawn_id
		);
	}
	
	/// <summary>
	/// Builds its own option with map_id 0 and the given mode instead of taking one from the
	/// caller, while still using the shared battleStartInfo for identity.
	/// </summary>
	public void SendAIJoin(GameMode gameMode)
	{
		BattleOptionInfo battleOptionInfo = new BattleOptionInfo();
		
		// single map
		battleOptionInfo.map_id = 0;
		
		battleOptionInfo.game_mode = gameMode;
		
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.Join( 	HostID.HostID_Server,
																		RmiContext.FastEncryptedReliableSend,
																		Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo,
																		battleOptionInfo
																	);	
	}
	
	/// <summary>
	/// Sends the same payload as SendReady, without the log line.
	/// </summary>
	public void SendAIReady ()
	{		
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.Ready(	HostID.HostID_Server,
																	RmiContext.FastEncryptedReliableSend,
																	Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo
																	);		
	}
	
	/// <summary>
	/// Stamps a new room id onto the shared battleStartInfo from local time, formatted ddHHmmss as
	/// eight digits (day of month, hour, minute, second). It then sends a copy of the three
	/// identity fields with a PVE option.
	/// </summary>
	public void SendPVEJoin()
	{
		//현재시간
		Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id = System.DateTime.Now.ToString("ddHHmmss");
		Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.user_id = 161ul;
		Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id;

		BattleStartInfo battleStartInfo = new BattleStartInfo();
		// This separate BattleStartInfo holds only room_id, user_id and vs_user_id, so no other
		// field of the shared object goes out with this join.
		battleStartInfo.room_id = Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id;
		battleStartInfo.user_id = Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.user_id;
		battleStartInfo.vs_user_id = Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id;

		BattleOptionInfo battleOptionInfo = new BattleOptionInfo();
		battleOptionInfo.game_mode = GameMode.PVE;

		// The map comes from the NorveTorSkillTest singleton when its useCustomMapId flag is set;
		// otherwise map 100 is used.
		if(Singleton.Singleton<NorveTorSkillTest>.Instance.useCustomMapId)
			battleOptionInfo.map_id = Singleton.Singleton<NorveTorSkillTest>.Instance.customMapId;
		else
			battleOptionInfo.map_id = 100;

		Singleton.Singleton<BattleServerClient>.Instance.Proxy.Join( 	HostID.HostID_Server,
																		RmiContext.FastEncryptedReliableSend,
																		battleStartInfo,
																		battleOptionInfo
																	);	
	}
	
	/// <summary>
	/// Rebuilds the same three-field start info from the shared object, so it must follow
	/// SendPVEJoin to report the room id that join generated.
	/// </summary>
	public void SendPVEReady()
	{		
		Debug.Log(Debug.Type.Matching, "Battle Server SendPVEReady");

		BattleStartInfo battleStartInfo = new BattleStartInfo();
		battleStartInfo.room_id = Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id;
		battleStartInfo.user_id = Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.user_id;
		battleStartInfo.vs_user_id = Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id;
		
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.Ready(	HostID.HostID_Server,
																	RmiContext.FastEncryptedReliableSend,
																	battleStartInfo
																	);		
	}

	/// <summary>
	/// Reports the unit's death through the OneShootOneKill RMI, with the room id and the unit
	/// pair.
	/// </summary>
	public void SendDeadPlayer(Unit unit)
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.OneShootOneKill(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id,
			GetUnitBattleInfo(unit)
		);
	}
	
	/// <summary>
	/// Wraps a single target in a StatusEffectTargetInfos; unit_count_ ends up as the list's Count,
	/// which is 1 here.
	/// </summary>
	public void SendStartStatusEffect(int player_id, int unit_id, int gun_idx, int statueEffectId)
	{
		StatusEffectTargetInfos targetInfo = new StatusEffectTargetInfos();
		// Info 구조체의 수량과 연관
		targetInfo.unit_count_ = 1;
		targetInfo.StatusEffectTarget_list = new List<StatusEffectTarget>();
		
		// 리스트에 추가할 Info 구조체 생성
		StatusEffectTarget target = new StatusEffectTarget();
		target.player_id = player_id;
		target.unit_id = unit_id;
		target.gun_idx = gun_idx;
		target.statueEffectId = statueEffectId;
		
		// Info 구조체 생성 후 리스트에 추가
		targetInfo.StatusEffectTarget_list.Add( target );

		// Info 구조체 개수 다시 주입 (여러 예제가 있어서 혹시 몰라서)
		targetInfo.unit_count_ = targetInfo.StatusEffectTarget_list.Count;

		Singleton.Singleton<BattleServerClient>.Instance.Proxy.StartStatusEffect(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			targetInfo
		);
	}
	/// <summary>
	/// The skill messages take raw player, unit and gun indices rather than a Unit, and they send
	/// no room id.
	/// </summary>
	public void SendSkillStart(int player_id, int unit_id, int gun_idx, int skillId)
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.SkillStart(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			player_id,
			unit_id,
			gun_idx,
			skillId
		);
	}
	public void SendSkillFire(int player_id, int unit_id, int gun_idx, int skillId, int SpawnId, SkillTargetInfos target_infos)
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.SkillFire(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			player_id,
			unit_id,
			gun_idx,
			skillId,
			SpawnId,
			target_infos
		);
	}
	/// <summary>
	/// endValue is forwarded as given, after the four skill identity values.
	/// </summary>
	public void SendEndSkill( int player_id, int unit_id, int gun_idx, int skillId, float endValue)
	{ 
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.EndSkill(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			player_id,
			unit_id,
			gun_idx,
			skillId,
			endValue
		);
	}
	/// <summary>
	/// This overload sends player_id twice, as both the firing player and the affected player; use
	/// the overload below when the two differ.
	/// </summary>
	public void StatusEffectFire(int player_id, int unit_id, int gun_idx, int root_StEffect, StatusEffectTargetInfos target_infos, StatusEffectTargetInfos delete_target_infos)
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.StatusEffectFire(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			player_id,
			player_id,
			unit_id,
			gun_idx,
			root_StEffect,
			target_infos,
			delete_target_infos
		);
	}

	/// <summary>
	/// fireplayer_id and player_id are sent as separate arguments, so the firing player can differ
	/// from the player whose unit is named.
	/// </summary>
	public void StatusEffectFire(int fireplayer_id, int player_id, int unit_id, int gun_idx, int root_StEffect, StatusEffectTargetInfos target_infos, StatusEffectTargetInfos delete_target_infos)
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.StatusEffectFire(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			fireplayer_id,
			player_id,
			unit_id,
			gun_idx,
			root_StEffect,
			target_infos,
			delete_target_infos
		);
	}

	/// <summary>
	/// Only the player id goes with the time-up check; no room id is sent.
	/// </summary>
	public void SendCheckTimeUp( int player_id )
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.TimeUpFromClient(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			player_id
		);
	}

	/// <summary>
	/// Exit is sent with no payload beyond the target host and the send mode.
	/// </summary>
	public void SendExitBattle()
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.Exit(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend
		);
	}

	/// <summary>
	/// percent goes to the LodaingState RMI untouched; nothing here clamps it to the range 0 to
	/// 100.
	/// </summary>
	public void SendLoadingState( int player_id, int percent )
	{
		Debug.Log(Debug.Type.Matching, string.Format("SEND - SendLoadingState : {0}", percent));		

		Singleton.Singleton<BattleServerClient>.Instance.Proxy.LodaingState(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			player_id,
			percent
		);
	}

	/// <summary>
	/// Passes true when the app goes to the background and false otherwise.
	/// </summary>
	public void ChangeAppStauts(bool isBackground)
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.ChangeAppStutus(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend,
			isBackground
		);
	}

	public void SendRTTCheck()
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.SendRTTCheck(
			HostID.HostID_Server,
			RmiContext.FastEncryptedReliableSend
		);
	}
	
	/// <summary>
	/// With p2p true, the data goes straight to the P2P group host id using plain ReliableSend;
	/// otherwise it is relayed through the server with FastEncryptedReliableSend. Emoji, reload,
	/// skill relay and zoom below use the same split.
	/// </summary>
	public void SendBattleData( BattleData data, bool p2p = false )
	{
		if( p2p )
		{
			Singleton.Singleton<BattleServerClient>.Instance.Proxy.RelayBattleData_P2P(
				Singleton.Singleton<BattleServerClient>.Instance.P2PGroupHostId,
				RmiContext.ReliableSend,
				data
			);
		}
		else
		{
			Singleton.Singleton<BattleServerClient>.Instance.Proxy.RelayBattleData(
				HostID.HostID_Server,
				RmiContext.FastEncryptedReliableSend,
				data
			);
		}
	}
	
	public void SendEmoji( int player_id, int emoji_id, bool p2p = false )
	{
		if( p2p )
		{
			Singleton.Singleton<BattleServerClient>.Instance.Proxy.RelayEmoji_P2P(
				Singleton.Singleton<BattleServerClient>.Instance.P2PGroupHostId,
				RmiContext.ReliableSend,
				player_id,
				emoji_id
			);
		}
		else
		{
			Singleton.Singleton<BattleServerClient>.Instance.Proxy.RelayEmoji(
				HostID.HostID_Server,
				RmiContext.FastEncryptedReliableSend,
				player_id,
				emoji_id
			);
		}
	}
		
	/// <summary>
	/// Only the unit pair is sent, with no room id or count.
	/// </summary>
	public void SendReload( Unit unit, bool p2p = false)
	{
		if (p2p)
		{
			Singleton.Singleton<BattleServerClient>.Instance.Proxy.RelayReload_P2P(
				Singleton.Singleton<BattleServerClient>.Instance.P2PGroupHostId,
				RmiContext.ReliableSend,
				GetUnitBattleInfo(unit)
			);
		}
		else
		{
			Singleton.Singleton<BattleServerClient>.Instance.Proxy.RelayReload(
				HostID.HostID_Server,
				RmiContext.FastEncryptedReliableSend,
				GetUnitBattleInfo(unit)
			);
		}
	}
	
	public void SendSkillRelayInfo( int player_id, int unit_id, int gun_idx, int skillId, SkillRelayDataInfos data, bool p2p = false )
	{
		if (p2p)
		{
			Singleton.Singleton<BattleServerClient>.Instance.Proxy.RelaySkillRelayInfo_P2P(
				Singleton.Singleton<BattleServerClient>.Instance.P2PGroupHostId,
				RmiContext.ReliableSend,
				player_id,
				unit_id,
				gun_idx,
				skillId,
				data
			);
		}
		else
		{
			Singleton.Singleton<BattleServerClient>.Instance.Proxy.RelaySkillRelayInfo(
				HostID.HostID_Server,
				RmiContext.FastEncryptedReliableSend,
				player_id,
				unit_id,
				gun_idx,
				skillId,
				data
			);
		}
	}
	
	public void SendZoom( Unit unit, bool zoom, bool p2p = false )
	{
		if( p2p )
		{
			Singleton.Singleton<BattleServerClient>.Instance.Proxy.RelayZoomInfo_P2P(
				Singleton.Singleton<BattleServerClient>.Instance.P2PGroupHostId,
				RmiContext.ReliableSend,
				GetUnitBattleInfo(unit),
				zoom
			);
		}
		else
		{
			Singleton.Singleton<BattleServerClient>.Instance.Proxy.RelayZoomInfo(
				HostID.HostID_Server,
				RmiContext.FastEncryptedReliableSend,
				GetUnitBattleInfo(unit),
				zoom
			);
		}
	}
	
	/// <summary>
	/// This method has no p2p flag: it always targets the P2P group host id with ReliableSend, even
	/// though the RMI name lacks the _P2P suffix.
	/// </summary>
	public void SendAimDirection( Unit unit, float pos_x, float pos_y )
	{
		Singleton.Singleton<BattleServerClient>.Instance.Proxy.RelayAimDirection(
				Singleton.Singleton<BattleServerClient>.Instance.P2PGroupHostId,
				RmiContext.ReliableSend,
			GetUnitBattleInfo(unit),
			pos_x,
			pos_y
		);
	}
}
