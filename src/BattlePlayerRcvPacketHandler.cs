/*
 * Receives battle packets from the server stub (BT2C) and the peer-to-peer stub (C2C) and applies
 * them to the local battle: stance, reloads, aiming, gun swaps, shots, zoom, HP, spawns, status
 * effects, skills, deaths, emojis, achievements, loading progress and serialized battle data.
 * RegisterPacketFunctions attaches the handlers to the events of
 * Singleton<BattleServerClient>.Instance, and DetachPacketFunctions removes the same set, so the
 * two lists must be kept in step. The relay handlers for stance, reload, aim, gun swap, zoom and
 * skills first drop packets about players this client sends for itself (NeedSendNet or
 * IsMyPlayer). They then look the unit up in BattlePlayerManager and drive it through the
 * ShooterCommandEx, GunCommandEx or SkillCommandEx commands. Several handlers also drop packets
 * once the battle scene manager reports BattleState.End, and each handler answers the stub with a
 * bool.
 */
using UnityEngine;
using MafiaPacket;
using C2C;
using BT2C;
using MAFIA;
using Nettention.Proud;
using Singleton;
using MafiaDebug;
using Debug = MafiaDebug.Debug;

/// <summary>
/// Holds no battle state of its own; every handler reads and writes the singletons
/// BattleServerClient, BattlePlayerManager, BattlePlayerInfoHolder, GameManager and
/// NetworkRsvDataHolder.
/// </summary>
public class BattlePlayerRcvPacketHandler : MonoBehaviour
{
    public float timer = 0f; 

    /// <summary>
    /// Subscribes with +=, so calling this twice attaches every handler twice and each packet would
    /// then be handled twice. Six handlers are attached to both a BT2C_ event on the S2C stub and
    /// the matching C2C event, so the same logic runs whether a relay comes through the battle
    /// server or directly from a peer. RcvRelayAimDirection is attached only to the C2C stub.
    /// </summary>
    public void RegisterPacketFunctions()
    {
        Singleton<BattleServerClient>.Instance.S2CStub.StartLoading += new BT2C.Stub.StartLoadingDelegate(RcvStartLoading);
        Singleton<BattleServerClient>.Instance.S2CStub.BattleStart += new BT2C.Stub.BattleStartDelegate(RcvBattleStart);
        Singleton<BattleServerClient>.Instance.S2CStub.RelayHideStart += new BT2C.Stub.RelayHideStartDelegate(RcvRelayHideStart);
		Singleton<BattleServerClient>.Instance.S2CStub.RelayHideEnd += new BT2C.Stub.RelayHideEndDelegate(RcvRelayHideEnd);
		Singleton<BattleServerClient>.Instance.S2CStub.RelayStand += new BT2C.Stub.RelayStandDelegate(RcvRelayStand);
        Singleton<BattleServerClient>.Instance.S2CStub.RelayReloadEnd += new BT2C.Stub.RelayReloadEndDelegate(RcvRelayReloadEnd);
        Singleton<BattleServerClient>.Instance.S2CStub.HideReloadResponse += new BT2C.Stub.HideReloadResponseDelegate(RcvRelayHideReload);
		Singleton<BattleServerClient>.Instance.S2CStub.RelayGunSwap += new BT2C.Stub.RelayGunSwapDelegate(RcvRelayGunSwap);
		Singleton<BattleServerClient>.Instance.S2CStub.RelayShoot += new BT2C.Stub.RelayShootDelegate(RcvRelayShoot);
        Singleton<BattleServerClient>.Instance.S2CStub.HPSync += new BT2C.Stub.HPSyncDelegate(RcvHPSync);
        Singleton<BattleServerClient>.Instance.S2CStub.SpawnFromServer += new BT2C.Stub.SpawnFromServerDelegate(RcvSpawnFromServer);
        Singleton<BattleServerClient>.Instance.S2CStub.DespawnFromServer += new BT2C.Stub.DespawnFromServerDelegate(RcvDespawnFromServer);
        Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd += new BT2C.Stub.BattleEndDelegate(RcvBattleEnd);
        Singleton<BattleServerClient>.Instance.S2CStub.PVEEnd += new BT2C.Stub.PVEEndDelegate(RcvPVEEnd);
        Singleton<BattleServerClient>.Instance.S2CStub.PVENewWave += new BT2C.Stub.PVENewWaveDelegate(RcvPVENewWave);
        Singleton<BattleServerClient>.Instance.S2CStub.CancelBattle += new BT2C.Stub.CancelBattleDelegate(RcvCancelBattle);
        Singleton<BattleServerClient>.Instance.S2CStub.ReStartStatusEffect += new BT2C.Stub.ReStartStatusEffectDelegate(RcvReStartStatusEffect);
        Singleton<BattleServerClient>.Instance.S2CStub.ReEndStatusEffect += new BT2C.Stub.ReEndStatusEffectDelegate(RcvReEndStatusEffect);  
        Singleton<BattleServerClient>.Instance.S2CStub.ReEndSkill += new BT2C.Stub.ReEndSkillDelegate(RcvReEndSkill);
        Singleton<BattleServerClient>.Instance.S2CStub.PlayerDead += new BT2C.Stub.PlayerDeadDelegate(RcvPlayerDead);
		Singleton<BattleServerClient>.Instance.S2CStub.PlayerRunaway += new BT2C.Stub.PlayerRunawayDelegate(RcvPlayerRunaway);
        Singleton<BattleServerClient>.Instance.S2CStub.AchievementCount += new BT2C.Stub.AchievementCountDelegate(RcvAchievementCount);
        Singleton<BattleServerClient>.Instance.S2CStub.ReLoadingState += new BT2C.Stub.ReLoadingStateDelegate(RcvOpponentLoadingState);
		Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayBattleData += new BT2C.Stub.BT2C_RelayBattleDataDelegate(RcvRelayBattleData);
        Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayEmoji += new BT2C.Stub.BT2C_RelayEmojiDelegate(RcvReEmoji);
        Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayReload += new BT2C.Stub.BT2C_RelayReloadDelegate(RcvRelayReload);
		Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelaySkillStart += new BT2C.Stub.BT2C_RelaySkillStartDelegate(RcvReSkillStart);
		Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelaySkillRelayInfo += new BT2C.Stub.BT2C_RelaySkillRelayInfoDelegate(RcvReSkillRelayInfo);
		Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayZoomInfo += new BT2C.Stub.BT2C_RelayZoomInfoDelegate(RcvRelayZoom);
        Singleton<BattleServerClient>.Instance.C2CStub.RelayBattleData += new C2C.Stub.RelayBattleDataDelegate(RcvRelayBattleData);
        Singleton<BattleServerClient>.Instance.C2CStub.RelayEmoji += new C2C.Stub.RelayEmojiDelegate(RcvReEmoji);
        Singleton<BattleServerClient>.Instance.C2CStub.RelayReload += new C2C.Stub.RelayReloadDelegate(RcvRelayReload);
        Singleton<BattleServerClient>.Instance.C2CStub.RelaySkillStart += new C2C.Stub.RelaySkillStartDelegate(RcvReSkillStart);
        Singleton<BattleServerClient>.Instance.C2CStub.RelaySkillRelayInfo += new C2C.Stub.RelaySkillRelayInfoDelegate(RcvReSkillRelayInfo);
        Singleton<BattleServerClient>.Instance.C2CStub.RelayZoomInfo += new C2C.Stub.RelayZoomInfoDelegate(RcvRelayZoom);
        Singleton<BattleServerClient>.Instance.C2CStub.RelayAimDirection += new C2C.Stub.RelayAimDirectionDelegate(RcvRelayAimDirection);
    }

    /// <summary>
    /// Removal uses freshly built delegates, which works because C# delegate equality compares
    /// target and method; each -= removes one matching subscription. Any handler added in
    /// RegisterPacketFunctions must also be removed here, or the stub keeps a reference to this
    /// component and goes on calling it.
    /// </summary>
    public void DetachPacketFunctions()
    {
        Singleton<BattleServerClient>.Instance.S2CStub.StartLoading -= new BT2C.Stub.StartLoadingDelegate(RcvStartLoading);
        Singleton<BattleServerClient>.Instance.S2CStub.BattleStart -= new BT2C.Stub.BattleStartDelegate(RcvBattleStart);
        Singleton<BattleServerClient>.Instance.S2CStub.RelayHideStart -= new BT2C.Stub.RelayHideStartDelegate(RcvRelayHideStart);
        Singleton<BattleServerClient>.Instance.S2CStub.RelayHideEnd -= new BT2C.Stub.RelayHideEndDelegate(RcvRelayHideEnd);
        Singleton<BattleServerClient>.Instance.S2CStub.RelayStand -= new BT2C.Stub.RelayStandDelegate(RcvRelayStand);
        Singleton<BattleServerClient>.Instance.S2CStub.RelayReloadEnd -= new BT2C.Stub.RelayReloadEndDelegate(RcvRelayReloadEnd);
        Singleton<BattleServerClient>.Instance.S2CStub.HideReloadResponse -= new BT2C.Stub.HideReloadResponseDelegate(RcvRelayHideReload);
        Singleton<BattleServerClient>.Instance.S2CStub.RelayGunSwap -= new BT2C.Stub.RelayGunSwapDelegate(RcvRelayGunSwap);
		Singleton<BattleServerClient>.Instance.S2CStub.RelayShoot -= new BT2C.Stub.RelayShootDelegate(RcvRelayShoot);
        Singleton<BattleServerClient>.Instance.S2CStub.HPSync -= new BT2C.Stub.HPSyncDelegate(RcvHPSync);
        Singleton<BattleServerClient>.Instance.S2CStub.SpawnFromServer -= new BT2C.Stub.SpawnFromServerDelegate(RcvSpawnFromServer);
        Singleton<BattleServerClient>.Instance.S2CStub.DespawnFromServer -= new BT2C.Stub.DespawnFromServerDelegate(RcvDespawnFromServer);
        Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd -= new BT2C.Stub.BattleEndDelegate(RcvBattleEnd);
        Singleton<BattleServerClient>.Instance.S2CStub.PVEEnd -= new BT2C.Stub.PVEEndDelegate(RcvPVEEnd);
        Singleton<BattleServerClient>.Instance.S2CStub.PVENewWave -= new BT2C.Stub.PVENewWaveDelegate(RcvPVENewWave);
        Singleton<BattleServerClient>.Instance.S2CStub.CancelBattle -= new BT2C.Stub.CancelBattleDelegate(RcvCancelBattle);
        Singleton<BattleServerClient>.Instance.S2CStub.ReStartStatusEffect -= new BT2C.Stub.ReStartStatusEffectDelegate(RcvReStartStatusEffect);
        Singleton<BattleServerClient>.Instance.S2CStub.ReEndStatusEffect -= new BT2C.Stub.ReEndStatusEffectDelegate(RcvReEndStatusEffect);  
        Singleton<BattleServerClient>.Instance.S2CStub.ReEndSkill -= new BT2C.Stub.ReEndSkillDelegate(RcvReEndSkill);
        Singleton<BattleServerClient>.Instance.S2CStub.PlayerDead -= new BT2C.Stub.PlayerDeadDelegate(RcvPlayerDead);
		Singleton<BattleServerClient>.Instance.S2CStub.PlayerRunaway -= new BT2C.Stub.PlayerRunawayDelegate(RcvPlayerRunaway);
        Singleton<BattleServerClient>.Instance.S2CStub.AchievementCount -= new BT2C.Stub.AchievementCountDelegate(RcvAchievementCount);
        Singleton<BattleServerClient>.Instance.S2CStub.ReLoadingState -= new BT2C.Stub.ReLoadingStateDelegate(RcvOpponentLoadingState);
		Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayBattleData -= new BT2C.Stub.BT2C_RelayBattleDataDelegate(RcvRelayBattleData);
        Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayEmoji -= new BT2C.Stub.BT2C_RelayEmojiDelegate(RcvReEmoji);
        Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayReload -= new BT2C.Stub.BT2C_RelayReloadDelegate(RcvRelayReload);
		Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelaySkillStart -= new BT2C.Stub.BT2C_RelaySkillStartDelegate(RcvReSkillStart);
		Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelaySkillRelayInfo -= new BT2C.Stub.BT2C_RelaySkillRelayInfoDelegate(RcvReSkillRelayInfo);
		Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayZoomInfo -= new BT2C.Stub.BT2C_RelayZoomInfoDelegate(RcvRelayZoom);
        Singleton<BattleServerClient>.Instance.C2CStub.RelayBattleData -= new C2C.Stub.RelayBattleDataDelegate(RcvRelayBattleData);
        Singleton<BattleServerClient>.Instance.C2CStub.RelayEmoji -= new C2C.Stub.RelayEmojiDelegate(RcvReEmoji);
        Singleton<BattleServerClient>.Instance.C2CStub.RelayReload -= new C2C.Stub.RelayReloadDelegate(RcvRelayReload);
        Singleton<BattleServerClient>.Instance.C2CStub.RelaySkillStart -= new C2C.Stub.RelaySkillStartDelegate(RcvReSkillStart);
        Singleton<BattleServerClient>.Instance.C2CStub.RelaySkillRelayInfo -= new C2C.Stub.RelaySkillRelayInfoDelegate(RcvReSkillRelayInfo);
        Singleton<BattleServerClient>.Instance.C2CStub.RelayZoomInfo -= new C2C.Stub.RelayZoomInfoDelegate(RcvRelayZoom);
        Singleton<BattleServerClient>.Instance.C2CStub.RelayAimDirection -= new C2C.Stub.RelayAimDirectionDelegate(RcvRelayAimDirection);
    }

    /// <summary>
    /// Used by RcvRelayAimDirection and RcvReSkillStart in place of the NeedSendNet check that the
    /// other relay handlers use.
    /// </summary>
    bool IsMyPlayer(int player_id)
    {
        return Singleton<BattlePlayerInfoHolder>.Instance.IsMyPlayer (player_id);
    }

    ///////////////////////////////////////////////// RCV ////////////////////////////////////////////////


    bool RcvStartLoading(HostID remote, RmiContext rmiContext, int userPlayerID, ulong RoomHost_UserID, LoadingInfo loading_info, PlayerSpawnInfos spawninfo, WaveInfo waveinfo)
    {
        // Only the spawn and wave infos are kept; the player id, room host id and loading_info are
        // not stored. They go into the _New fields of NetworkRsvDataHolder for whatever reads them
        // later.
        Singleton<NetworkRsvDataHolder>.Instance.spawnInfos_New = spawninfo;
        Singleton<NetworkRsvDataHolder>.Instance.waveInfos_New = waveinfo;

        return true;
    }

    bool RcvBattleStart(HostID remote, RmiContext rmiContext, BattleStartInfo battle_start_info, BattleStartParam battle_start_param)
    {      
				// Returns true without reading the start info or params and without changing any
				// state.
				return true;
    }

    bool RcvRelayHideStart(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        // Packets about a player for whom NeedSendNet holds are ignored and answered with true, so
        // only other players' units are driven from this relay.
        if(Singleton<BattlePlayerManager>.Instance.NeedSendNet(battle_info.player_id))
        {
            return true;
        }

        // The result of GetUnit is cast to ShooterBase; a unit of any other type becomes null and
        // nothing happens.
        ShooterBase unit = Singleton<BattlePlayerManager>.Instance.GetUnit(battle_info.unit_id) as ShooterBase;

        if (unit != null)
        {
            // Driver-type units are found here too but are not crouched by this packet; the
            // handler still returns true for them and for a missing unit.
            if(unit.GetBattleObjectType() != BATTLE_OBJECT_TYPE.DRIVER)
            {
                ShooterCommandEx.cmd_Shooter_Crouch(unit, false);

                Debug.Log("[PACKET]", "cmd_Shooter_Crouch" );
            }
        }
		return true;
    }

    bool RcvRelayHideEnd(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        if(Singleton<BattlePlayerManager>.Instance.NeedSendNet(battle_info.player_id))
        {
            return true;
        }

        // Unlike RcvRelayHideStart, the unit is cast to Driver, so any other unit type becomes
        // null and the handler returns false.
        Driver unit = Singleton<BattlePlayerManager>.Instance.GetUnit(battle_info.unit_id) as Driver;

        if (unit != null)
        {
            ShooterCommandEx.cmd_Shooter_Crouch(unit, false);

            Debug.Log("[PACKET]", "cmd_Shooter_Crouch" );
            return true;
        }

        return false;
    }

    bool RcvRelayStand(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        if(Singleton<BattlePlayerManager>.Instance.NeedSendNet(battle_info.player_id))
        {
            return true;
        }

        // Any ShooterBase is stood up; a missing unit or a unit of another type returns false.
        ShooterBase unit = Singleton<BattlePlayerManager>.Instance.GetUnit(battle_info.unit_id) as ShooterBase;

        if (unit != null)
        {
            ShooterCommandEx.cmd_Shooter_Stand(unit, false);

            Debug.Log("[PACKET]", "cmd_Shooter_Stand" );
            return true;
        }

        return false;
    }

    /// <summary>
    /// Attached to both the BT2C_RelayReload and the C2C RelayReload events, so the same reload can
    /// arrive along either path.
    /// </summary>
    bool RcvRelayReload(HostID remote, RmiContext rmiContext, BattleInfo battle_info)
    {
        if (Singleton<BattlePlayerManager>.Instance.NeedSendNet(battle_info.player_id))
        {
            return true;
        }

            ShooterBase unit = Singleton<BattlePlayerManager>.Instance.GetUnit (battle_info.unit_id) as ShooterBase;

        if (unit != null)
        {
            Debug.Log("[RELOAD]", "BattlePlayerRcvPacketHandler -  RcvRelayReload!!");
            // The reload is issued on the shooter's currently selected gun.
            GunCommandEx.cmd_Gun_Reload_Smart_Wait_NetFire(unit.gunManager.selectedGun, false);
            return true;
        }

        return false;
    }

    bool RcvRelayReloadEnd(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info, int reload_count)
    {

        // Takes no action for any input and always returns false.
        return false;
    }

    bool RcvRelayHideReload(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info, int reload_count)
    {
        if (Singleton<BattlePlayerManager>.Instance.NeedSendNet(battle_info.player_id))
        {
            return true;
        }

        ShooterBase unit = Singleton<BattlePlayerManager>.Instance.GetUnit (battle_info.unit_id) as ShooterBase;

        if (unit != null)
        {
            // The magazine change goes to the gun returned by GetNextGun, not to selectedGun as in
            // RcvRelayReload. If there is no such gun nothing changes, but true is still returned;
            // reload_count is not read.
            GunBase now_gun = unit.gunManager.GetNextGun();

            if (now_gun != null)
            {
                now_gun.magazine.ChangeMagazine();
            }

            return true;
        }

        return false;
    }
        
    bool RcvRelayAimDirection(HostID remote, RmiContext rmiContext, BattleInfo battle_info, float pos_x, float pos_y)
    {
        // Own packets are filtered by IsMyPlayer here, not by NeedSendNet.
        if (IsMyPlayer (battle_info.player_id))
        {
            return true;
        }

        ShooterBase unit = Singleton<BattlePlayerManager>.Instance.GetUnit (battle_info.unit_id) as ShooterBase;

        if (unit != null)
        {
            // The packet carries only x and y; z is fixed at 0 before the direction reaches the
            // gun manager.
            unit.gunManager.SetAimDirection (new Vector3 (pos_x, pos_y, 0));
            return true;
        }
        return false;
    }

    bool RcvRelayGunSwap(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info, int gun_id)
    {
        // Battle-end guard: false is returned only when the scene manager holder and its manager
        // both exist and the state is End. If either is null the packet is still processed. The
        // same check opens RcvRelayShoot, RcvSpawnFromServer, RcvReStartStatusEffect,
        // RcvReSkillStart, RcvReSkillRelayInfo and RcvRelayBattleData.
        if (Singleton<GameManager>.Instance.battleSceneManagerHolder != null && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null
            && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState == BattleState.End)
        {
            return false;
        }

			if (Singleton<BattlePlayerManager>.Instance.NeedSendNet (battle_info.player_id))
        {
            return true;
        }

        // Cast to Shooter rather than ShooterBase, so only Shooter units change guns through this
        // packet.
        Shooter unit = Singleton<BattlePlayerManager>.Instance.GetUnit(battle_info.unit_id) as Shooter;

        if ( unit != null )
        {
            // gun_id arrives as an int and is cast to uint, so a negative id such as -1 reaches
            // cmd_Gun_Pack as 4294967295.
            GunCommandEx.cmd_Gun_Pack(unit.gunManager.selectedGun, (uint)gun_id, true);

            return true;
        }

        return false;
    }

    bool RcvRelayShoot(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info, BulletInfo bullet_info)
    {
        if (Singleton<GameManager>.Instance.battleSceneManagerHolder != null && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null
            && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState == BattleState.End)
        {
            return false;
        }

        #region 

        // This branch handles shots from a player this client sends for. It only does the hit
        // bookkeeping; unlike the branch for other players, no AddFireGunInfo replay is queued.
        if (Singleton<BattlePlayerManager>.Instance.NeedSendNet(battle_info.player_id))
        {
            ShooterBase shooter_unit = Singleton<BattlePlayerManager>.Instance.GetUnit(battle_info.unit_id) as ShooterBase; 

            // Each unit_list entry is one bullet's result: the target unit_id, attack_type and
            // defense_type, plus the shot time and checker coordinates used by the other branch.
            for (int i = 0; i < bullet_info.unit_list.Count; i++)
            {
                // Here both the head and the body defense types call HitHead, while the branch for
                // other players calls it only for DefShooterHead.
                if (bullet_info.unit_list[i].defense_type == (int)DefenseTypeEnum.DefShooterHead 
                    || bullet_info.unit_list[i].defense_type == (int)DefenseTypeEnum.DefShooterBody )
                {
                    // Like the hit-event calls below, this is skipped when shooter_unit is null.
                    if (shooter_unit != null)
                    {
                        shooter_unit.headShotCounter.HitHead();
                    }
                }
                
                if (bullet_info.unit_list[i].attack_type == (int)AttackTypeEnum.AtkNormal) //총 발사 객체는 타입이 10
                {
                    Unit unit = Singleton<BattlePlayerManager>.Instance.GetUnit(bullet_info.unit_list[i].unit_id);
                    // DefInitial and DefShield entries are skipped for both hit events, so a
                    // bullet stopped by a shield or left at the initial defense type raises
                    // neither RCV_HITTED_BY_GUN nor RCV_HIT_GUN.
                    if (bullet_info.unit_list[i].defense_type != (int)DefenseTypeEnum.DefInitial && bullet_info.unit_list[i].defense_type != (int)DefenseTypeEnum.DefShield)
                    {
                        if (unit != null)
                        {
                            unit.eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.RCV_HITTED_BY_GUN, bullet_info.unit_list[i].unit_id);
                        }
                        if (shooter_unit != null)
                        {
                            shooter_unit.gunManager.selectedGun.eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.RCV_HIT_GUN, bullet_info.unit_list[i].unit_id);
                        }
                    }
                }
            }

            return true;
        }

        // These per-call counters number the replayed bullets starting at 1, using pre-increment.
        // unit_shooter is the same for every entry, so only one counter advances in a call: three
        // AtkNormal entries from a non-driver get 1, 2 and 3. Entries with another attack_type
        // take no number.
        int shooter_bullet_count = 0;
        int driver_bullet_count = 0;

        ShooterBase unit_shooter = Singleton<BattlePlayerManager>.Instance.GetUnit(battle_info.unit_id) as ShooterBase;
        for (int i = 0; i < bullet_info.unit_list.Count; i++)
        {

            // As in the branch above, the head hit is skipped when unit_shooter is null.
            if (bullet_info.unit_list[i].defense_type == (int)DefenseTypeEnum.DefShooterHead && unit_shooter != null)
            {
                unit_shooter.headShotCounter.HitHead();
            }
            if (bullet_info.unit_list[i].attack_type == (int)AttackTypeEnum.AtkNormal) //총 발사 객체는 타입이 10
            {
                Unit unit = Singleton<BattlePlayerManager>.Instance.GetUnit(bullet_info.unit_list[i].unit_id);
                // Target and shooter are checked separately. A missing target still lets the shot
                // be replayed, and a missing shooter still lets the target get its hit event.
                if (unit != null)
                {
                    if (bullet_info.unit_list[i].defense_type != (int)DefenseTypeEnum.DefInitial && bullet_info.unit_list[i].defense_type != (int)DefenseTypeEnum.DefShield)
                    {
                        unit.eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.RCV_HITTED_BY_GUN, bullet_info.unit_list[i].unit_id);
                    }
                }

                if (unit_shooter != null)
                {
                    // Fire info is queued for every AtkNormal entry, including shield and
                    // DefInitial ones, so the shot is replayed even when no hit event follows.
                    float fire_gun_time = bullet_info.unit_list[i].shot_time;

                    // characterType only chooses which counter supplies the sequence number; both
                    // paths call the same AddFireGunInfo.
                    if (unit_shooter.characterType != CharType.Driver)
                    {
                        unit_shooter.gunManager.selectedGun.AddFireGunInfo(fire_gun_time, bullet_info.unit_list[i].bullet_checker_x, bullet_info.unit_list[i].bullet_checker_y, ++shooter_bullet_count);
                    }
                    else
                    {
                        unit_shooter.gunManager.selectedGun.AddFireGunInfo(fire_gun_time, bullet_info.unit_list[i].bullet_checker_x, bullet_info.unit_list[i].bullet_checker_y, ++driver_bullet_count);
                    }

                    if (bullet_info.unit_list[i].defense_type != (int)DefenseTypeEnum.DefInitial && bullet_info.unit_list[i].defense_type != (int)DefenseTypeEnum.DefShield)
                    {
                        unit_shooter.gunManager.selectedGun.eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.RCV_HIT_GUN, bullet_info.unit_list[i].unit_id);
                    }
                }
            }
        }

        #endregion

        return true;
    }

    bool RcvRelayZoom(HostID remote, RmiContext rmiContext, BattleInfo battle_info, bool zoom)
    {
        if (Singleton<BattlePlayerManager>.Instance.NeedSendNet(battle_info.player_id))
        {
            return true;
        }

        // A missing unit or one that is not a ShooterBase returns false before any zoom command
        // runs.
        ShooterBase unit = Singleton<BattlePlayerManager>.Instance.GetUnit(battle_info.unit_id) as ShooterBase;

        if (unit == null)
        {
            return false;
        }

        // A true zoom maps to cmd_Gun_Zoom_In on the selected gun; a false zoom maps to
        // cmd_Gun_Zoom_Out_Wait_NetFire. The second argument is true for zoom in and false for
        // zoom out.
        if (zoom)
        {
            GunCommandEx.cmd_Gun_Zoom_In(unit.gunManager.selectedGun, true);
        }
        else
        {
            GunCommandEx.cmd_Gun_Zoom_Out_Wait_NetFire(unit.gunManager.selectedGun, false);        
        }

        return false;
    }

    bool RcvHPSync(HostID remote, RmiContext rmiContext, string room_id, HPInfo hp_info)
    {
        Debug.Log("[HP]", "rcv HP");
        HPInfoUnit unit_hp_info = null;
        DamageTypeUnit damage_type_info = null;

        // hp_info holds one HPInfoUnit per affected unit, each with a list of damage entries. The
        // entries are applied in list order, and every one calls SetHP and raises UNIT_HP_CHANGED,
        // so a unit with two entries changes HP twice in one packet.
        for (int i = 0; i < hp_info.hpinfo_unit_list.Count; i++)
        {
            unit_hp_info = hp_info.hpinfo_unit_list[i];

            Unit unit = Singleton<BattlePlayerManager>.Instance.GetUnit(unit_hp_info.unit_info.unit_id);

            // The scene-wide DAMAGE event is raised for each unit entry before the null check
            // below, so it also fires for unit ids that are not spawned on this client.
            if (Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null)
            {
                Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.eventCallbackHandler.CallEvent(BATTLE_EVENT.DAMAGE, unit_hp_info);
            }

            // A unit id not spawned on this client is skipped; later entries are still applied.
            if (unit == null)
            {
                continue;
            }

            switch (unit.GetBattleObjectType())
            {
                case BATTLE_OBJECT_TYPE.SHOOTER:
                    // Shooters also take hp_regen_max as their recovery maximum, and it is set
                    // before SetHP in each entry.
                    for (int j = 0; j < unit_hp_info.damage_type_list.Count; j++)
                    {
                        damage_type_info = unit_hp_info.damage_type_list[j];
                        unit.health.SetRecoveryMaxHP(damage_type_info.hp_regen_max);
                        unit.health.SetHP(damage_type_info.hp, damage_type_info.shiled_hp, damage_type_info);
                        unit.eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.UNIT_HP_CHANGED, damage_type_info);
                    }
                    break;

                // Drivers take the same steps as the default case; only shooters and cars do extra
                // work.
                case BATTLE_OBJECT_TYPE.DRIVER:
                    for (int j = 0; j < unit_hp_info.damage_type_list.Count; j++)
                    {
                        damage_type_info = unit_hp_info.damage_type_list[j];
                        unit.health.SetHP(damage_type_info.hp, damage_type_info.shiled_hp, damage_type_info);
                        unit.eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.UNIT_HP_CHANGED, damage_type_info);
                    }
                    break;
                case BATTLE_OBJECT_TYPE.CAR:
                case BATTLE_OBJECT_TYPE.GOLDTRUCK:
					// Cars and gold trucks are cast to MafiaCar and also get DamagedCar, called
					// with the entry's hp divided by the car's maxHP after SetHP.
					MafiaCar car = unit as MafiaCar;
                    for (int j = 0; j < unit_hp_info.damage_type_list.Count; j++)
                    {
                        damage_type_info = unit_hp_info.damage_type_list[j];

						car.health.SetHP(damage_type_info.hp, damage_type_info.shiled_hp, damage_type_info);
						car.DamagedCar( damage_type_info.hp/ car.health.maxHP );
                        unit.eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.UNIT_HP_CHANGED, damage_type_info);
                    }
                    break;
                default:
                    for (int j = 0; j < unit_hp_info.damage_type_list.Count; j++)
                    {
                        damage_type_info = unit_hp_info.damage_type_list[j];
                        unit.health.SetHP(damage_type_info.hp, damage_type_info.shiled_hp, damage_type_info);
                        unit.eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.UNIT_HP_CHANGED, damage_type_info);
                    }
                    break;
            }
        }

        return true;
    }

    bool RcvBattleEnd(HostID remote, RmiContext rmiContext, BattleEndInfo end_info)
    {
        // Returns true without reading the end info.
        return true;
    }

    /// S->C
    ///스폰 요청
    bool RcvSpawnFromServer(HostID remote, RmiContext rmiContext, string room_id, SpawnInfo spawn_info)
    {
        if (Singleton<GameManager>.Instance.battleSceneManagerHolder != null && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null
            && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState == BattleState.End)
        {
            return false;
        }
        // After the battle-end guard, the spawn info is passed unchanged to
        // BattlePlayerManager.ResSpawn.
        Singleton<BattlePlayerManager>.Instance.ResSpawn(spawn_info);

        return true;
    }

    bool RcvDespawnFromServer(HostID remote, RmiContext rmiContext, string room_id, SpawnedContextInfo spawn_info)
    {
        // Returns true; this handler removes no unit.
        return true;
    }

    bool RcvStartLoading(HostID remote, RmiContext rmiContext, int user_id, int vs_user_id, string room_id, SpawnedContextInfo spawn_info, 
        SpawnedContextInfo vs_spawn_info, int start_point, int battle_map, int game_mode)
    {
        return true;
    }

    bool RcvPVEEnd(HostID remote, RmiContext rmiContext, BattleEndInfo pve_end_info)
    {
        // Returns true without reading the PVE end info or the wave info in the next handler.
        return true;
    }

    bool RcvPVENewWave(HostID remote, RmiContext rmiContext, WaveInfo wave_info)
    {
        return true;
    }

    bool RcvCancelBattle(HostID remote, RmiContext rmiContext, string room_id, int code)
    {
        // The cancel code and room id are not read; true is returned.
        return true;
    }

    bool RcvReStartStatusEffect(HostID remote, RmiContext rmiContext, StatusEffectTargetInfos statustargetInfos)
    {
        if (Singleton<GameManager>.Instance.battleSceneManagerHolder != null && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null
            && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState == BattleState.End)
        {
            return false;
        }


        // A null info set is rejected with false. Otherwise each target is passed to
        // AddStatusEffect in list order, with gun_idx and statueEffectId cast to uint.
        if (statustargetInfos == null)
        {
            return false;
        }

        for (int i = 0; i < statustargetInfos.StatusEffectTarget_list.Count; i++)
        {
            Singleton<BattlePlayerManager>.Instance.AddStatusEffect(statustargetInfos.StatusEffectTarget_list[i].unit_id, (uint)statustargetInfos.StatusEffectTarget_list[i].gun_idx,(uint)statustargetInfos.StatusEffectTarget_list[i].statueEffectId);
        }
        return true;
    }

    bool RcvReEndStatusEffect(HostID remote, RmiContext rmiContext, StatusEffectTargetInfos statustargetInfos)
    {
        // Unlike the start handler, there is no battle-end guard here, so effects are still ended
        // after the battle reaches End.
        if (statustargetInfos == null)
        {
            return false;
        }

        for (int i = 0; i < statustargetInfos.StatusEffectTarget_list.Count; i++)
        {
            Singleton<BattlePlayerManager>.Instance.EndStatusEffect(statustargetInfos.StatusEffectTarget_list[i].unit_id, (uint)statustargetInfos.StatusEffectTarget_list[i].gun_idx,(uint)statustargetInfos.StatusEffectTarget_list[i].statueEffectId);
        }

        return true;
    }

    bool RcvReSkillStart(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId)
    {
        if (Singleton<GameManager>.Instance.battleSceneManagerHolder != null && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null
            && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState == BattleState.End)
        {
            return false;
        }

        // The unit is looked up before the ownership check because AI ownership is read from the
        // unit's player data.
        Unit unit = Singleton<BattlePlayerManager>.Instance.GetUnit(unit_id);

        // Starts from this client's own player or from AI-controlled units are answered with true
        // and not replayed; after that, a missing unit returns false.
        if (IsMyPlayer (player_id) || (unit != null && unit.player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.AI))
        {
            return true;
        }

        if (unit == null)
        {
            return false;
        }

        // The skill key combines the unit id, the gun index cast to uint, and the skill id. A key
        // that matches no skill in the unit's player's skillManager returns false.
        mfSkillKeyId key_id = new mfSkillKeyId(unit_id, (uint)gun_idx, skillId);

        mfSkillBase skill = unit.player.skillManager.GetSkill(key_id);

        if (skill == null)
        {
            return false;
        }

        SkillCommandEx.cmd_Skill_DoSkill(skill, true);

        return true;
    }

    bool RcvReSkillRelayInfo(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, SkillRelayDataInfos data)
    {
        if (Singleton<GameManager>.Instance.battleSceneManagerHolder != null && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null
            && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState == BattleState.End)
        {
            return false;
        }

        Unit unit = Singleton<BattlePlayerManager>.Instance.GetUnit(unit_id);

        if (unit == null)
        {
            return false;
        }

        // Ownership is decided from the unit's player through the NeedSendNet overload, not from
        // the player_id argument, which is why a missing unit is rejected first.
        if (Singleton<BattlePlayerManager>.Instance.NeedSendNet(unit.player))
        {
            return true;
        }

        mfSkillKeyId key_id = new mfSkillKeyId(unit_id, (uint)gun_idx, skillId);

        mfSkillBase skill = unit.player.skillManager.GetSkill(key_id);

        if (skill == null)
        {
            return false;
        }

        // The relay data is passed on to skill.skillBehaviour.RecvPacket without being read here.
        skill.skillBehaviour.RecvPacket(data);

        return true;
    }

    bool RcvReEndSkill(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId)
    {
        // There is no battle-end guard and no ownership filter, so the skill is ended for any
        // unit, including units of this client's own player.
        Unit unit = Singleton<BattlePlayerManager>.Instance.GetUnit(unit_id);

        if (unit == null)
        {
            return false;
        }

        mfSkillKeyId key_id = new mfSkillKeyId(unit_id, (uint)gun_idx, skillId);

        mfSkillBase skill = unit.player.skillManager.GetSkill(key_id);

        if (skill == null)
        {
            return false;
        }

        skill.EndSkill();

        return true;
    }


    bool RcvPlayerDead(HostID remote, RmiContext rmiContext, int unit_id)
    {
        // A death for an unknown unit id is ignored but still answered with true.
        Unit unit = Singleton<BattlePlayerManager>.Instance.GetUnit(unit_id);
        if (unit != null)
        {
            unit.Die ();
        }

        return true;
    }

    bool RcvPlayerRunaway(HostID remote, RmiContext rmiContext, int player_id)
    {
        // The player is looked up by player id, not unit id; a missing player is ignored and true
        // is returned.
        MAFIA.Player player = Singleton<BattlePlayerManager>.Instance.GetPlayer(player_id);
        if (player != null)
        {
            player.Runway(2f);
        }

        return true;
    }

    bool RcvReEmoji(HostID remote, RmiContext rmiContext, int player_id, int emoji_Id)
    {
        // Attached to both stubs' emoji events; an unknown player id is ignored.
        MAFIA.Player player = Singleton<BattlePlayerManager>.Instance.GetPlayer(player_id);
        if (player != null)
        {
            player.Emoji(emoji_Id);
        }

        return true;
    }

    bool RcvAchievementCount(HostID remote, RmiContext rmiContext, int _id, int _count)
    {
        // Forwards the achievement id and count to the in-game achievement UI without any check.
        Singleton<GameManager>.Instance.inGameUI.achievementUI.CheckAchievement(_id, _count);

        return true;
    }

    bool RcvOpponentLoadingState(HostID remote, RmiContext rmiContext, int _id, int _loadingPercent)
    {
        Debug.Log("[Loading]", " opponent Loading : " + _loadingPercent);
        // The progress value is stored per id in NetworkRsvDataHolder.
        Singleton<NetworkRsvDataHolder>.Instance.UpdatePlayerLoadingProgress(_id, _loadingPercent);
        return true;
    }

    bool RcvRelayBattleData(HostID remote, RmiContext rmiContext, BattleData battle_data)
    {
        if (Singleton<GameManager>.Instance.battleSceneManagerHolder != null && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null
            && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState == BattleState.End)
        {
            return false;
        }

        // dummy_data is the serialized payload, and battle_data_type chooses which
        // BattlePacketDataBase subclass reads it.
        SerializationHelper serializationhlpr = new SerializationHelper(battle_data.dummy_data);

        switch ((BATTLEPACKETID)battle_data.battle_data_type)
        {
            // Each case builds the concrete packet, lets SerializationHelper.Get fill it through
            // the base-typed ref, and then calls RcvMessage on it. A new BATTLEPACKETID is applied
            // only once it has its own case here.
            case BATTLEPACKETID.FIRE_STRAYBULLET:
                {
                    BattlePacketDataBase battle_packet_data = new BP_FIRE_STRAYBULLET();

                    serializationhlpr.Get(ref battle_packet_data);

                    battle_packet_data.RcvMessage();
                }
                break;
            case BATTLEPACKETID.FIRE_CHAIN_OBJECT:
                {
                    BattlePacketDataBase battle_packet_data = new BP_FIRE_CHAIN_OBJECT();

                    serializationhlpr.Get(ref battle_packet_data);

                    battle_packet_data.RcvMessage();
                }
                break;
            case BATTLEPACKETID.MOVE_CHAIN_OBJECT:
                {
                    BattlePacketDataBase battle_packet_data = new BP_MOVE_CHAIN_OBJECT();

                    serializationhlpr.Get(ref battle_packet_data);

                    battle_packet_data.RcvMessage();
                }
                break;
            case BATTLEPACKETID.END_CHAIN_OBJECT:
                {
                    BattlePacketDataBase battle_packet_data = new BP_END_CHAIN_OBJECT();

                    serializationhlpr.Get(ref battle_packet_data);

                    battle_packet_data.RcvMessage();
                }
                break;
            // Unknown packet ids are dropped, yet the handler still returns true.
            default: break;
        }
            
        return true;
    }
}
