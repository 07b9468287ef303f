/*
 * Routes outgoing battle messages either to network proxies or, in client mode, straight into the
 * local battle stubs. Start creates an mfProxy, which logs each sent call name, and a C2C proxy,
 * and attaches both to the NetClient only outside client mode; it must run before any send. Each
 * send comes in single-remote and multi-remote forms: outside client mode they forward to the
 * matching proxy call and return its result. In client mode many single-remote forms replay the
 * message into BattleServerClient's stubs as if it had arrived, and multi-remote forms return true
 * without sending.
 */
using Nettention.Proud;
using MafiaPacket;

#region proxy
/// <summary>
/// Extends the generated proxy only to report each outgoing call to the stat viewer through the
/// send notification hook.
/// </summary>
public class mfProxy : C2BT.Proxy
{
    public override void NotifySendByProxy(HostID[] remotes, MessageSummary summary, RmiContext rmiContext, Message msg)
    {
        // Only the RMI name is logged, not the arguments, so the viewer shows which calls went out
        // but not their contents.
        string text = string.Format("send : {0}", summary.rmiName);
        Singleton.Singleton<NetStatViewer>.Instance.AddSendPaketString(text);
    }
};
#endregion

public class mfProxyServer
{
    public C2C.Proxy m_C2CProxy;
    public mfProxy m_C2BTProxy;

    /// <summary>
    /// Overwritten on every Start; when true, sends skip the network and are either replayed
    /// locally or dropped.
    /// </summary>
    public bool clientMode;

    public void Start(bool clientServerMode, NetClient netClient)
    {
        clientMode = clientServerMode;

        #region direct client to client startsetting
        // Proxies are created once and reused across later Start calls; only clientMode and the
        // attach step depend on each call's arguments.
        if (m_C2BTProxy == null)
        {
            m_C2BTProxy = new mfProxy();
        }

        #endregion

        #region client to client startsetting
        if (m_C2CProxy == null)
        {
            m_C2CProxy = new C2C.Proxy();
        }
        #endregion

        // In client mode, or without a NetClient, the proxies exist but are bound to no
        // connection; in client mode the send methods do not use them.
        if (netClient != null && clientMode == false)
        {
            #region direct client to client proxy attach
            netClient.AttachProxy(m_C2BTProxy);
            #endregion

            #region client to client proxy attach
            netClient.AttachProxy(m_C2CProxy);
            #endregion
        }
    }

    #region direct client to client
    public bool Join(HostID remote, RmiContext rmiContext, BattleStartInfo battle_start_info, BattleOptionInfo battle_option_info)
    {
        // In client mode, or before Start has created the proxy, nothing is sent and the call
        // reports success; otherwise the proxy's own result is returned. Most multi-remote methods
        // below use this same guard.
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.Join(remote, rmiContext, battle_start_info ,battle_option_info);
    }

    public bool Join(HostID[] remotes, RmiContext rmiContext, BattleStartInfo battle_start_info, BattleOptionInfo battle_option_info)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.Join(remotes, rmiContext, battle_start_info, battle_option_info);
    }

    public bool Ready(HostID remote, RmiContext rmiContext, BattleStartInfo battle_start_info)
    {
        // Unlike its neighbours this form does not test m_C2BTProxy, so outside client mode it
        // needs Start to have run first.
        if (clientMode == false)
            return m_C2BTProxy.Ready(remote, rmiContext, battle_start_info);

        // In client mode the ready step is answered at once by invoking BattleStart on the local
        // S2CStub with the same start info and null for its last argument.
        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.BattleStart(remote, rmiContext, battle_start_info, null);
        return true;
    }

    public bool Ready(HostID[] remotes, RmiContext rmiContext, BattleStartInfo battle_start_info)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.Ready(remotes, rmiContext, battle_start_info);
    }

    public bool HideStart(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        // Outside client mode the proxy call takes no room_id; room_id is used only by the local
        // RelayHideStart replay. If clientMode is false but the proxy is still null, the condition
        // fails and the call falls through to the local replay; the other single-remote methods
        // with a replay branch behave the same way.
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.HideStart(remote, rmiContext, battle_info);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.RelayHideStart(remote, rmiContext, room_id, battle_info);
        return true;
    }

    public bool HideStart(HostID[] remotes, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.HideStart(remotes, rmiContext, battle_info);
    }

    /// <summary>
    /// Mirrors HideStart: battle_info goes to the proxy, and room_id is passed only to the local
    /// RelayHideEnd replay.
    /// </summary>
    public bool HideEnd(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.HideEnd(remote, rmiContext, battle_info);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.RelayHideEnd(remote, rmiContext, room_id, battle_info);
        return true;
    }

    public bool HideEnd(HostID[] remotes, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.HideEnd(remotes, rmiContext, battle_info);
    }

    /// <summary>
    /// Same routing as HideStart, with RelayStand as the local replay.
    /// </summary>
    public bool Stand(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.Stand(remote, rmiContext, battle_info);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.RelayStand(remote, rmiContext, room_id, battle_info);
        return true;
    }

    public bool Stand(HostID[] remotes, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.Stand(remotes, rmiContext, battle_info);
    }

    /// <summary>
    /// No local replay exists for HideReload, so in client mode the reload count is dropped and
    /// success is reported.
    /// </summary>
    public bool HideReload(HostID remote, RmiContext rmiContext, BattleInfo battle_info, int reload_count)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.HideReload(remote, rmiContext, battle_info, reload_count);
    }

    public bool HideReload(HostID[] remotes, RmiContext rmiContext, BattleInfo battle_info, int reload_count)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.HideReload(remotes, rmiContext, battle_info, reload_count);
    }

    /// <summary>
    /// Both paths use the relay-named calls and pass no room_id, so this behaves like RelayReload
    /// further down.
    /// </summary>
    public bool Reload(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.C2BT_RelayReload(remote, rmiContext, battle_info);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayReload(remote, rmiContext, battle_info);
        return true;
    }

    public bool Reload(HostID[] remotes, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.C2BT_RelayReload(remotes, rmiContext, battle_info); 
    }

    /// <summary>
    /// reload_count is forwarded on both paths, while room_id reaches only the local
    /// RelayReloadEnd.
    /// </summary>
    public bool ReloadEnd(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info, int reload_count)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.ReloadEnd(remote, rmiContext, battle_info, reload_count);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.RelayReloadEnd(remote, rmiContext, room_id, battle_info, reload_count);
        return true;
    }

    public bool ReloadEnd(HostID[] remotes, RmiContext rmiContext, string room_id, BattleInfo battle_info, int reload_count)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.ReloadEnd(remotes, rmiContext, battle_info, reload_count);
    }

    /// <summary>
    /// gun_index is forwarded unchanged on both paths; only the local RelayGunSwap replay receives
    /// room_id.
    /// </summary>
    public bool GunSwap(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info, int gun_index)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.GunSwap(remote, rmiContext, battle_info, gun_index);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.RelayGunSwap(remote, rmiContext, room_id, battle_info, gun_index);
        return true;
    }

    public bool GunSwap(HostID[] remotes, RmiContext rmiContext, string room_id, BattleInfo battle_info, int gun_index)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.GunSwap(remotes, rmiContext, battle_info, gun_index);
    }

    /// <summary>
    /// The bullet info travels with battle_info on both paths; room_id again goes only to the local
    /// RelayShoot replay.
    /// </summary>
    public bool Shoot(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info, BulletInfo bullet_info)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.Shoot(remote, rmiContext, battle_info, bullet_info);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.RelayShoot(remote, rmiContext, room_id, battle_info, bullet_info);
        return true;
    }

    public bool Shoot(HostID[] remotes, RmiContext rmiContext, string room_id, BattleInfo battle_info, BulletInfo bullet_info)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.Shoot(remotes, rmiContext, battle_info, bullet_info);
    }

    /// <summary>
    /// player_id is accepted but not passed on, because the proxy call takes only the remote and
    /// context; client mode drops the call.
    /// </summary>
    public bool TimeUpFromClient(HostID remote, RmiContext rmiContext, int player_id)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.TimeUpFromClient(remote, rmiContext);
    }

    public bool TimeUpFromClient(HostID[] remotes, RmiContext rmiContext, int player_id)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.TimeUpFromClient(remotes, rmiContext);
    }

    /// <summary>
    /// Only a single-remote form exists, and in client mode the exit is neither sent nor replayed
    /// locally.
    /// </summary>
    public bool Exit(HostID remote, RmiContext rmiContext)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.Exit(remote, rmiContext);
    }

    /// <summary>
    /// Sends both the sender's and the opponent's battle info; room_id is not forwarded, and client
    /// mode drops the taunt.
    /// </summary>
    public bool Taunt(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info, BattleInfo vs_battle_info)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.Taunt(remote, rmiContext, battle_info, vs_battle_info);
    }

    public bool Taunt(HostID[] remotes, RmiContext rmiContext, string room_id, BattleInfo battle_info, BattleInfo vs_battle_info)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.Taunt(remotes, rmiContext, battle_info, vs_battle_info);
    }

    /// <summary>
    /// Unlike most battle calls, room_id is forwarded to the proxy here together with the team and
    /// spawn identifiers; there is no local replay.
    /// </summary>
    public bool Spawn(HostID remote, RmiContext rmiContext, string room_id, int team_id, int spawn_type_enum, int spawn_id)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.Spawn(remote, rmiContext, room_id, team_id, spawn_type_enum, spawn_id);
    }

    public bool Spawn(HostID[] remotes, RmiContext rmiContext, string room_id, int team_id, int spawn_type_enum, int spawn_id)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.Spawn(remotes, rmiContext, room_id, team_id, spawn_type_enum, spawn_id);
    }

    /// <summary>
    /// Returns false for a null container. Outside client mode it sends one proxy call per entry in
    /// StatusEffectTarget_list, unpacking player, unit, gun and effect ids, and stops at the first
    /// failed send, leaving earlier entries already sent. An empty list sends nothing and returns
    /// true.
    /// </summary>
    public bool StartStatusEffect(HostID remote, RmiContext rmiContext, StatusEffectTargetInfos statustargetInfos)
    {
        if (statustargetInfos == null)
            return false;

        for (int i = 0; i < statustargetInfos.StatusEffectTarget_list.Count; i++)
        {
            if (clientMode == false && m_C2BTProxy != null)
            {
                if (!m_C2BTProxy.StartStatusEffect(remote, rmiContext, statustargetInfos.StatusEffectTarget_list[i].player_id,
                                                                                statustargetInfos.StatusEffectTarget_list[i].unit_id,
                                                                                statustargetInfos.StatusEffectTarget_list[i].gun_idx,
                                                                                statustargetInfos.StatusEffectTarget_list[i].statueEffectId))
                    return false;
                continue;
            }

            // Runs once per list entry and passes the whole container each time, so a list of 3
            // targets replays ReStartStatusEffect 3 times with the same 3-entry container.
            Singleton.Singleton<BattleServerClient>.Instance.S2CStub.ReStartStatusEffect(remote, rmiContext, statustargetInfos);
        }
        return true;
    }

    /// <summary>
    /// The multi-remote form takes one target's ids directly instead of a container, so callers
    /// send one call per target.
    /// </summary>
    public bool StartStatusEffect(HostID[] remotes, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int statueEffectId)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.StartStatusEffect(remotes, rmiContext, player_id, unit_id, gun_idx, statueEffectId);
    }

    /// <summary>
    /// Network only: in client mode, or when the proxy is missing, nothing is replayed and true is
    /// returned.
    /// </summary>
    public bool OneShootOneKill(HostID remote, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.OneShootOneKill(remote, rmiContext, battle_info);
        else
            return true;
    }

    public bool OneShootOneKill(HostID[] remotes, RmiContext rmiContext, string room_id, BattleInfo battle_info)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.OneShootOneKill(remotes, rmiContext, battle_info);
    }

    /// <summary>
    /// Outside client mode this uses C2BT_RelaySkillStart; in client mode ReSkillStart is replayed
    /// locally with the same ids.
    /// </summary>
    public bool SkillStart(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.C2BT_RelaySkillStart(remote, rmiContext, player_id, unit_id, gun_idx, skillId);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.ReSkillStart(remote, rmiContext, player_id, unit_id, gun_idx, skillId);
        return true;
    }

    public bool SkillStart(HostID[] remotes, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.C2BT_RelaySkillStart(remotes, rmiContext, player_id, unit_id, gun_idx, skillId);
    }

    /// <summary>
    /// Carries the spawn id and target list to the proxy only; no local replay exists, so client
    /// mode just reports success.
    /// </summary>
    public bool SkillFire(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId,int SpawnId, SkillTargetInfos target_infos)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.SkillFire(remote, rmiContext, player_id, unit_id, gun_idx, skillId, SpawnId, target_infos);
        else
            return true;
    }

    public bool SkillFire(HostID[] remotes, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, int SpawnId, SkillTargetInfos target_infos)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.SkillFire(remotes, rmiContext, player_id, unit_id, gun_idx, skillId, SpawnId, target_infos);
    }

    /// <summary>
    /// Damage_percent is sent to the proxy only, because the local ReEndSkill replay takes no
    /// damage argument.
    /// </summary>
    public bool EndSkill(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, float Damage_percent)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.EndSkill(remote, rmiContext, player_id, unit_id, gun_idx, skillId, Damage_percent);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.ReEndSkill(remote, rmiContext, player_id, unit_id, gun_idx, skillId);
        return true;
    }

    public bool EndSkill(HostID[] remotes, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, float Damage_percent)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.EndSkill(remotes, rmiContext, player_id, unit_id, gun_idx, skillId, Damage_percent);
    }

    /// <summary>
    /// Sends both the targets that gain effects and the targets whose effects are removed, keyed to
    /// root_StEffect; client mode drops the call and returns true.
    /// </summary>
    public bool StatusEffectFire(HostID remote, RmiContext rmiContext, int fireplayer_id, int player_id, int unit_id, int gun_idx, int root_StEffect, StatusEffectTargetInfos target_infos, StatusEffectTargetInfos delete_target_infos)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.StatusEffectFire(remote, rmiContext, fireplayer_id, player_id, unit_id, gun_idx, root_StEffect, target_infos, delete_target_infos);
        else
            return true;
    }

    public bool StatusEffectFire(HostID[] remotes, RmiContext rmiContext, int fireplayer_id, int player_id, int unit_id, int gun_idx, int root_StEffect, StatusEffectTargetInfos target_infos, StatusEffectTargetInfos delete_target_infos)
    {
        if (clientMode == true || m_C2BTProxy == null) return true;

        return m_C2BTProxy.StatusEffectFire(remotes, rmiContext, fireplayer_id, player_id, unit_id, gun_idx, root_StEffect, target_infos, delete_target_infos);
    }

    /// <summary>
    /// Loading progress is reported only over the network; in client mode, or without a proxy, it
    /// is dropped and true is returned.
    /// </summary>
    public bool LodaingState(HostID remote, RmiContext rmiContext, int player_id, int percent)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.LoadingState(remote, rmiContext, player_id, percent);
        else
            return true;
    }

    /// <summary>
    /// Server-routed counterpart of RelayBattleData_P2P; in client mode the data is replayed into
    /// the local S2CStub's BT2C_RelayBattleData.
    /// </summary>
    public bool RelayBattleData(HostID remote, RmiContext rmiContext, BattleData battle_data)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.C2BT_RelayBattleData(remote, rmiContext, battle_data);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayBattleData(remote, rmiContext, battle_data);
        return true;
    }

    /// <summary>
    /// Same routing as RelayBattleData; the emoji id and player id are passed unchanged on both
    /// paths.
    /// </summary>
    public bool RelayEmoji(HostID remote, RmiContext rmiContext, int player_id, int Emoji_Id)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.C2BT_RelayEmoji(remote, rmiContext, player_id,Emoji_Id);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayEmoji(remote, rmiContext, player_id, Emoji_Id);
        return true;
    }

    /// <summary>
    /// Uses the same calls on both paths as Reload, without a room_id parameter.
    /// </summary>
    public bool RelayReload(HostID remote, RmiContext rmiContext, BattleInfo battle_info)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.C2BT_RelayReload(remote, rmiContext, battle_info);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayReload(remote, rmiContext, battle_info);
        return true;
    }

    public bool RelaySkillRelayInfo(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, SkillRelayDataInfos data)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.C2BT_RelaySkillRelayInfo(remote, rmiContext, player_id, unit_id, gun_idx, skillId, data);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelaySkillRelayInfo(remote, rmiContext, player_id, unit_id, gun_idx, skillId, data);
        return true;
    }

    /// <summary>
    /// The zoom flag and battle_info are passed unchanged to either the proxy or the local
    /// BT2C_RelayZoomInfo replay.
    /// </summary>
    public bool RelayZoomInfo(HostID remote, RmiContext rmiContext, BattleInfo battle_info, bool bZoom)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.C2BT_RelayZoomInfo(remote, rmiContext, battle_info,bZoom);

        Singleton.Singleton<BattleServerClient>.Instance.S2CStub.BT2C_RelayZoomInfo(remote, rmiContext, battle_info, bZoom);
        return true;
    }

    /// <summary>
    /// Forwards the background flag to IsAppBackGround outside client mode; there is no local
    /// replay.
    /// </summary>
    public bool ChangeAppStutus(HostID remote, RmiContext rmiContext, bool isBackground)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.IsAppBackGround(remote, rmiContext, isBackground);
        else
            return true;
    }

    /// <summary>
    /// The round-trip check is sent only outside client mode; otherwise true comes back without any
    /// local echo.
    /// </summary>
    public bool SendRTTCheck(HostID remote, RmiContext rmiContext)
    {
        if (clientMode == false && m_C2BTProxy != null)
            return m_C2BTProxy.RTTCheck(remote, rmiContext);
        else
            return true;
    }

    #endregion

    #region client to client

    /// <summary>
    /// The _P2P methods mirror the server-relay methods above but send through m_C2CProxy, and in
    /// client mode they replay into BattleServerClient's C2CStub instead of S2CStub.
    /// </summary>
    public bool RelayBattleData_P2P(HostID remote, RmiContext rmiContext, BattleData battle_data)
    {
        if (clientMode == false && m_C2CProxy != null)
            return m_C2CProxy.RelayBattleData(remote, rmiContext, battle_data);

        Singleton.Singleton<BattleServerClient>.Instance.C2CStub.RelayBattleData(remote, rmiContext, battle_data);
        return true;
    }

    public bool RelayEmoji_P2P(HostID remote, RmiContext rmiContext, int player_id, int Emoji_Id)
    {
        if (clientMode == false && m_C2CProxy != null)
            return m_C2CProxy.RelayEmoji(remote, rmiContext, player_id, Emoji_Id);

        Singleton.Singleton<BattleServerClient>.Instance.C2CStub.RelayEmoji(remote, rmiContext, player_id, Emoji_Id);
        return true;
    }

    public bool RelayReload_P2P(HostID remote, RmiContext rmiContext, BattleInfo battle_info)
    {
        if (clientMode == false && m_C2CProxy != null)
            return m_C2CProxy.RelayReload(remote, rmiContext, battle_info);

        Singleton.Singleton<BattleServerClient>.Instance.C2CStub.RelayReload(remote, rmiContext, battle_info);
        return true;
    }

    public bool RelaySkillRelayInfo_P2P(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, SkillRelayDataInfos data)
    {
        if (clientMode == false && m_C2CProxy != null)
            return m_C2CProxy.RelaySkillRelayInfo(remote, rmiContext, player_id, unit_id, gun_idx, skillId, data);

        Singleton.Singleton<BattleServerClient>.Instance.C2CStub.RelaySkillRelayInfo(remote, rmiContext, player_id, unit_id, gun_idx, skillId, data);
        return true;
    }

    public bool RelayZoomInfo_P2P(HostID remote, RmiContext rmiContext, BattleInfo battle_info, bool bZoom)
    {
        if (clientMode == false && m_C2CProxy != null)
            return m_C2CProxy.RelayZoomInfo(remote, rmiContext, battle_info, bZoom);

        Singleton.Singleton<BattleServerClient>.Instance.C2CStub.RelayZoomInfo(remote, rmiContext, battle_info, bZoom);
        return true;
    }

    /// <summary>
    /// Aim direction exists only in this client-to-client form; pos_x and pos_y are passed through
    /// unchanged on both paths.
    /// </summary>
    public bool RelayAimDirection(HostID remote, RmiContext rmiContext, BattleInfo battle_info, float pos_x, float pos_y)
    {
        if (clientMode == false && m_C2CProxy != null)
            return m_C2CProxy.RelayAimDirection(remote, rmiContext, battle_info, pos_x, pos_y);

        Singleton.Singleton<BattleServerClient>.Instance.C2CStub.RelayAimDirection(remote, rmiContext, battle_info, pos_x, pos_y);
        return true;
    }
    #endregion

}
