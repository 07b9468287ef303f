/*
 * Packs typed calls into outgoing messages and passes them to the base proxy's RmiSend for
 * delivery. Every send method comes as a pair: one overload takes a single HostID and one takes a
 * HostID array. The single form wraps its host in a one-element array, so both forms reach RmiSend
 * the same way. Each method builds a fresh Message, copies the simple-packet setting from core,
 * writes the call's RmiID and then every argument in parameter order, and hands the finished
 * message to RmiSend. Plain Int32, float, bool and String arguments go through Marshaler, and
 * MafiaPacket objects go through MafiaMarshaler.
 */
using MafiaPacket;
using Nettention.Proud;
using System;

namespace C2BT
{
    /// <summary>
    /// core and RmiSend are not declared in this class, so they come from RmiProxy. core has to be
    /// set before any send method runs, because each one calls core.IsSimplePacketMode() as its
    /// second step, and a null core would throw a NullReferenceException there.
    /// </summary>
    public class Proxy : RmiProxy
    {

        /// <summary>
        /// Does no setup of its own; the state the send methods read, core, lives in the RmiProxy
        /// base.
        /// </summary>
        public Proxy()
        {
        }

        public const string RmiName_CMD_Order = "";
        /// <summary>
        /// Sends one Int32 after the ID. Example: CMD_Order(h, ctx, 3) builds a message holding
        /// Common.CMD_Order followed by 3, wraps h as a one-element array and returns whatever
        /// RmiSend returns for that array.
        /// </summary>
        public bool CMD_Order(HostID remote, RmiContext rmiContext, Int32 order_num)
        {
            Message __msg = new Message();
            // Each method creates its own Message, so each has to copy the core's current
            // simple-packet setting onto it before anything is written.
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.CMD_Order;
            // The ID is written ahead of every argument. A decoder meets it first and must then
            // read the arguments in exactly the order they are written below.
            __msg.Write(__id);
            // Marshaler handles the plain Int32 here; the compound MafiaPacket types in other
            // methods use MafiaMarshaler instead.
            Marshaler.Write(__msg, order_num);
            // The single-host overload adapts to the array-based RmiSend by putting its one target
            // into a fresh array of length 1.
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            // The same RmiID is passed a second time as the last argument, alongside the copy
            // already written into the message. The bool from RmiSend is returned unchanged, so
            // the caller sees the send result directly.
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.CMD_Order);
        }
        /// <summary>
        /// Same encoding as the single-host overload, but remotes goes to RmiSend as the caller's
        /// own array; no copy is made in this method.
        /// </summary>
        public bool CMD_Order(HostID[] remotes, RmiContext rmiContext, Int32 order_num)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.CMD_Order;
            __msg.Write(__id);
            Marshaler.Write(__msg, order_num);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.CMD_Order);
        }

        public const string RmiName_Join = "";
        /// <summary>
        /// Writes two MafiaPacket objects back to back with MafiaMarshaler: battle_start_info
        /// first, then battle_option_info. Both overloads keep this order, because the two objects
        /// share one byte stream and a reader expecting the start info first would misread a
        /// message written the other way round.
        /// </summary>
        public bool Join(HostID remote, RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info, MafiaPacket.BattleOptionInfo battle_option_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Join;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_start_info);
            MafiaMarshaler.Write(__msg, battle_option_info);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.Join);
        }
        /// <summary>
        /// Array form of Join; the ID and the two objects are written in the same order as in the
        /// single-host overload.
        /// </summary>
        public bool Join(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info, MafiaPacket.BattleOptionInfo battle_option_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Join;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_start_info);
            MafiaMarshaler.Write(__msg, battle_option_info);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.Join);
        }

        public const string RmiName_Ready = "";
        /// <summary>
        /// Sends the same BattleStartInfo type that opens Join's payload, but without the option
        /// info. The two payloads therefore differ in length as well as in RmiID.
        /// </summary>
        public bool Ready(HostID remote, RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Ready;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_start_info);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.Ready);
        }
        public bool Ready(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Ready;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_start_info);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.Ready);
        }

        public const string RmiName_HideStart = "";
        /// <summary>
        /// HideStart, HideEnd, Stand, OneShootOneKill and C2BT_RelayReload all share one payload
        /// shape: the ID plus a single BattleInfo. Only the Common constant tells them apart.
        /// Copying one of these methods to make another means changing that constant in both places
        /// it appears, the Write and the RmiSend argument.
        /// </summary>
        public bool HideStart(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            // This ID and the one passed to RmiSend at the end of the method must name the same
            // Common entry.
            RmiID __id = Common.HideStart;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.HideStart);
        }
        /// <summary>
        /// Array form; the layout is identical, and remotes is passed through as given.
        /// </summary>
        public bool HideStart(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.HideStart;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.HideStart);
        }

        public const string RmiName_HideEnd = "";
        /// <summary>
        /// Identical to HideStart except for Common.HideEnd. The ID appears twice in each overload,
        /// and both copies have to match.
        /// </summary>
        public bool HideEnd(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.HideEnd;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.HideEnd);
        }
        public bool HideEnd(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.HideEnd;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.HideEnd);
        }

        public const string RmiName_Stand = "";
        /// <summary>
        /// The ID plus one BattleInfo, the same shape as HideStart and HideEnd.
        /// </summary>
        public bool Stand(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Stand;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.Stand);
        }
        public bool Stand(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Stand;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.Stand);
        }

        public const string RmiName_ReloadEnd = "";
        /// <summary>
        /// Appends an Int32 after the BattleInfo. Example: ReloadEnd(h, ctx, info, 6) writes the
        /// ID, then MafiaMarshaler's encoding of info, then 6. HideReload has the same argument
        /// list and layout under a different ID.
        /// </summary>
        public bool ReloadEnd(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, Int32 reload_count)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.ReloadEnd;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            // reload_count has to follow the BattleInfo, because a reader only reaches this Int32
            // after decoding the object.
            Marshaler.Write(__msg, reload_count);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.ReloadEnd);
        }
        public bool ReloadEnd(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, Int32 reload_count)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.ReloadEnd;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            Marshaler.Write(__msg, reload_count);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.ReloadEnd);
        }

        public const string RmiName_GunSwap = "";
        /// <summary>
        /// Uses the same BattleInfo-then-Int32 layout as ReloadEnd. gun_index is written as given,
        /// with no range check in this method.
        /// </summary>
        public bool GunSwap(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, Int32 gun_index)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.GunSwap;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            Marshaler.Write(__msg, gun_index);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.GunSwap);
        }
        public bool GunSwap(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, Int32 gun_index)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.GunSwap;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            Marshaler.Write(__msg, gun_index);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.GunSwap);
        }

        public const string RmiName_Shoot = "";
        /// <summary>
        /// BattleInfo comes before BulletInfo. They are different MafiaPacket types, so each call
        /// to MafiaMarshaler.Write binds at compile time to the overload for its argument's type.
        /// </summary>
        public bool Shoot(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, MafiaPacket.BulletInfo bullet_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Shoot;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            MafiaMarshaler.Write(__msg, bullet_info);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.Shoot);
        }
        public bool Shoot(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, MafiaPacket.BulletInfo bullet_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Shoot;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            MafiaMarshaler.Write(__msg, bullet_info);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.Shoot);
        }

        public const string RmiName_Taunt = "";
        /// <summary>
        /// Both arguments are BattleInfo, so the compiler cannot catch them being swapped.
        /// battle_info is always written before vs_battle_info. A caller passing them in the wrong
        /// order still sends a well-formed message, but the two objects arrive with their places
        /// exchanged.
        /// </summary>
        public bool Taunt(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, MafiaPacket.BattleInfo vs_battle_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Taunt;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            MafiaMarshaler.Write(__msg, vs_battle_info);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.Taunt);
        }
        public bool Taunt(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, MafiaPacket.BattleInfo vs_battle_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Taunt;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            MafiaMarshaler.Write(__msg, vs_battle_info);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.Taunt);
        }

        public const string RmiName_Spawn = "";
        /// <summary>
        /// The only call in this proxy that carries a String. room_id goes through Marshaler ahead
        /// of three Int32 values: team_id, spawn_type_enum and spawn_id, in that order. Example:
        /// Spawn(h, ctx, r, 1, 2, 5) writes the ID, then r, 1, 2 and 5. spawn_type_enum is typed
        /// Int32, so any enum value has to be cast by the caller first.
        /// </summary>
        public bool Spawn(HostID remote, RmiContext rmiContext, String room_id, Int32 team_id, Int32 spawn_type_enum, Int32 spawn_id)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Spawn;
            __msg.Write(__id);
            Marshaler.Write(__msg, room_id);
            Marshaler.Write(__msg, team_id);
            Marshaler.Write(__msg, spawn_type_enum);
            Marshaler.Write(__msg, spawn_id);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.Spawn);
        }
        public bool Spawn(HostID[] remotes, RmiContext rmiContext, String room_id, Int32 team_id, Int32 spawn_type_enum, Int32 spawn_id)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Spawn;
            __msg.Write(__id);
            Marshaler.Write(__msg, room_id);
            Marshaler.Write(__msg, team_id);
            Marshaler.Write(__msg, spawn_type_enum);
            Marshaler.Write(__msg, spawn_id);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.Spawn);
        }

        public const string RmiName_StartStatusEffect = "";
        /// <summary>
        /// Sends four Int32 values in fixed order: player_id, unit_id, gun_idx, statueEffectId.
        /// SkillStart and C2BT_RelaySkillStart use the same four-integer shape with skillId last. A
        /// mixed-up argument order therefore compiles cleanly and only shows up as wrong values
        /// where the message is read.
        /// </summary>
        public bool StartStatusEffect(HostID remote, RmiContext rmiContext, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 statueEffectId)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.StartStatusEffect;
            __msg.Write(__id);
            // All four fields are plain Int32 writes, so the payload after the ID is always four
            // integers long.
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, statueEffectId);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.StartStatusEffect);
        }
        public bool StartStatusEffect(HostID[] remotes, RmiContext rmiContext, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 statueEffectId)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.StartStatusEffect;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, statueEffectId);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.StartStatusEffect);
        }

        public const string RmiName_OneShootOneKill = "";
        /// <summary>
        /// The ID plus one BattleInfo, the same shape as Stand and HideStart.
        /// </summary>
        public bool OneShootOneKill(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.OneShootOneKill;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.OneShootOneKill);
        }
        public bool OneShootOneKill(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.OneShootOneKill;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.OneShootOneKill);
        }

        public const string RmiName_SkillStart = "";
        /// <summary>
        /// Four Int32 values: player_id, unit_id, gun_idx, skillId. This is the same payload shape
        /// as C2BT_RelaySkillStart, and only the RmiID separates the two.
        /// </summary>
        public bool SkillStart(HostID remote, RmiContext rmiContext, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 skillId)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.SkillStart;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, skillId);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.SkillStart);
        }
        public bool SkillStart(HostID[] remotes, RmiContext rmiContext, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 skillId)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.SkillStart;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, skillId);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.SkillStart);
        }

        public const string RmiName_SkillFire = "";
        /// <summary>
        /// Writes five Int32 values, then a SkillTargetInfos through MafiaMarshaler, with the
        /// object last after SpawnId. Example: SkillFire(h, ctx, 1, 2, 0, 9, 4, t) writes the ID,
        /// then 1, 2, 0, 9, 4, and then t.
        /// </summary>
        public bool SkillFire(HostID remote, RmiContext rmiContext, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 skillId, Int32 SpawnId, MafiaPacket.SkillTargetInfos target_infos)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.SkillFire;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, skillId);
            Marshaler.Write(__msg, SpawnId);
            // target_infos is the only field whose encoded size depends on an object's contents,
            // and putting it last leaves the five integers before it at fixed positions after the
            // ID.
            MafiaMarshaler.Write(__msg, target_infos);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.SkillFire);
        }
        public bool SkillFire(HostID[] remotes, RmiContext rmiContext, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 skillId, Int32 SpawnId, MafiaPacket.SkillTargetInfos target_infos)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.SkillFire;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, skillId);
            Marshaler.Write(__msg, SpawnId);
            MafiaMarshaler.Write(__msg, target_infos);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.SkillFire);
        }

        public const string RmiName_EndSkill = "";
        /// <summary>
        /// Damage_percent is the only float argument in this proxy. It is written last, after the
        /// same four Int32 values SkillStart sends.
        /// </summary>
        public bool EndSkill(HostID remote, RmiContext rmiContext, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 skillId, float Damage_percent)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.EndSkill;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, skillId);
            Marshaler.Write(__msg, Damage_percent);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.EndSkill);
        }
        public bool EndSkill(HostID[] remotes, RmiContext rmiContext, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 skillId, float Damage_percent)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.EndSkill;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, skillId);
            Marshaler.Write(__msg, Damage_percent);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.EndSkill);
        }

        public const string RmiName_StatusEffectFire = "";
        /// <summary>
        /// Has the most arguments of any call here. Five Int32 values (Fireplayer_id, player_id,
        /// unit_id, gun_idx, root_StEffect) are followed by two StatusEffectTargetInfos,
        /// target_infos before delete_target_infos. The two objects share a type, so once encoded,
        /// their order is the only thing that separates them.
        /// </summary>
        public bool StatusEffectFire(HostID remote, RmiContext rmiContext, Int32 Fireplayer_id, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 root_StEffect, MafiaPacket.StatusEffectTargetInfos target_infos, MafiaPacket.StatusEffectTargetInfos delete_target_infos)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.StatusEffectFire;
            __msg.Write(__id);
            Marshaler.Write(__msg, Fireplayer_id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, root_StEffect);
            // target_infos must stay ahead of delete_target_infos in both overloads; exchanging
            // these two lines would compile and silently swap their meaning for the reader.
            MafiaMarshaler.Write(__msg, target_infos);
            MafiaMarshaler.Write(__msg, delete_target_infos);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.StatusEffectFire);
        }
        public bool StatusEffectFire(HostID[] remotes, RmiContext rmiContext, Int32 Fireplayer_id, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 root_StEffect, MafiaPacket.StatusEffectTargetInfos target_infos, MafiaPacket.StatusEffectTargetInfos delete_target_infos)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.StatusEffectFire;
            __msg.Write(__id);
            Marshaler.Write(__msg, Fireplayer_id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, root_StEffect);
            MafiaMarshaler.Write(__msg, target_infos);
            MafiaMarshaler.Write(__msg, delete_target_infos);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.StatusEffectFire);
        }

        public const string RmiName_TimeUpFromClient = "";
        /// <summary>
        /// Sends nothing but the RmiID. Exit and RTTCheck share this shape, so for these three
        /// calls the ID alone is the whole payload.
        /// </summary>
        public bool TimeUpFromClient(HostID remote, RmiContext rmiContext)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.TimeUpFromClient;
            __msg.Write(__id);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.TimeUpFromClient);
        }
        public bool TimeUpFromClient(HostID[] remotes, RmiContext rmiContext)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.TimeUpFromClient;
            __msg.Write(__id);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.TimeUpFromClient);
        }

        public const string RmiName_Exit = "";
        /// <summary>
        /// The payload is the ID alone. Like every method here, the call's only result is RmiSend's
        /// bool.
        /// </summary>
        public bool Exit(HostID remote, RmiContext rmiContext)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Exit;
            __msg.Write(__id);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.Exit);
        }
        public bool Exit(HostID[] remotes, RmiContext rmiContext)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.Exit;
            __msg.Write(__id);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.Exit);
        }

        public const string RmiName_LoadingState = "";
        /// <summary>
        /// Two Int32 values, player_id then Percentage. Example: LoadingState(h, ctx, 7, 50)
        /// produces the ID, then 7, then 50, for host h. Percentage is sent as given; this method
        /// does no clamping.
        /// </summary>
        public bool LoadingState(HostID remote, RmiContext rmiContext, Int32 player_id, Int32 Percentage)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.LoadingState;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, Percentage);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.LoadingState);
        }
        public bool LoadingState(HostID[] remotes, RmiContext rmiContext, Int32 player_id, Int32 Percentage)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.LoadingState;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, Percentage);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.LoadingState);
        }

        public const string RmiName_IsAppBackGround = "";
        /// <summary>
        /// Carries one bool, bBack, after the ID. C2BT_RelayZoomInfo is the only other call that
        /// sends a bool, and there it follows a BattleInfo.
        /// </summary>
        public bool IsAppBackGround(HostID remote, RmiContext rmiContext, bool bBack)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.IsAppBackGround;
            __msg.Write(__id);
            Marshaler.Write(__msg, bBack);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.IsAppBackGround);
        }
        public bool IsAppBackGround(HostID[] remotes, RmiContext rmiContext, bool bBack)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.IsAppBackGround;
            __msg.Write(__id);
            Marshaler.Write(__msg, bBack);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.IsAppBackGround);
        }

        public const string RmiName_HideReload = "";
        /// <summary>
        /// Same layout as ReloadEnd: BattleInfo, then the Int32 reload_count. Only
        /// Common.HideReload differs, so the ID is all that distinguishes the two on the wire.
        /// </summary>
        public bool HideReload(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, Int32 reload_count)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.HideReload;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            Marshaler.Write(__msg, reload_count);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.HideReload);
        }
        public bool HideReload(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, Int32 reload_count)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.HideReload;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            Marshaler.Write(__msg, reload_count);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.HideReload);
        }

        public const string RmiName_NewWaveResponse = "";
        /// <summary>
        /// One Int32, wave_index, after the ID, the same shape as CMD_Order.
        /// </summary>
        public bool NewWaveResponse(HostID remote, RmiContext rmiContext, Int32 wave_index)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.NewWaveResponse;
            __msg.Write(__id);
            Marshaler.Write(__msg, wave_index);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.NewWaveResponse);
        }
        public bool NewWaveResponse(HostID[] remotes, RmiContext rmiContext, Int32 wave_index)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.NewWaveResponse;
            __msg.Write(__id);
            Marshaler.Write(__msg, wave_index);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.NewWaveResponse);
        }

        public const string RmiName_C2BT_RelayBattleData = "";
        /// <summary>
        /// Sends one BattleData through MafiaMarshaler. This method only fixes where the object
        /// sits, directly after the ID; how the object itself is laid out is decided inside
        /// MafiaMarshaler.Write.
        /// </summary>
        public bool C2BT_RelayBattleData(HostID remote, RmiContext rmiContext, MafiaPacket.BattleData battle_data)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.C2BT_RelayBattleData;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_data);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.C2BT_RelayBattleData);
        }
        public bool C2BT_RelayBattleData(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleData battle_data)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.C2BT_RelayBattleData;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_data);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.C2BT_RelayBattleData);
        }

        public const string RmiName_C2BT_RelayEmoji = "";
        /// <summary>
        /// Two Int32 values, player_id then Emoji_Id. This is the same shape as LoadingState, and
        /// the two are told apart only by the RmiID.
        /// </summary>
        public bool C2BT_RelayEmoji(HostID remote, RmiContext rmiContext, Int32 player_id, Int32 Emoji_Id)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.C2BT_RelayEmoji;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, Emoji_Id);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.C2BT_RelayEmoji);
        }
        public bool C2BT_RelayEmoji(HostID[] remotes, RmiContext rmiContext, Int32 player_id, Int32 Emoji_Id)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.C2BT_RelayEmoji;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, Emoji_Id);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.C2BT_RelayEmoji);
        }

        public const string RmiName_C2BT_RelayReload = "";
        /// <summary>
        /// Sends the BattleInfo alone, unlike ReloadEnd and HideReload, which append a reload_count
        /// after it.
        /// </summary>
        public bool C2BT_RelayReload(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.C2BT_RelayReload;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.C2BT_RelayReload);
        }
        public bool C2BT_RelayReload(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.C2BT_RelayReload;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.C2BT_RelayReload);
        }

        public const string RmiName_C2BT_RelaySkillStart = "";
        /// <summary>
        /// The four-integer payload of SkillStart under its own ID. Both overloads write player_id,
        /// unit_id, gun_idx and skillId in that order.
        /// </summary>
        public bool C2BT_RelaySkillStart(HostID remote, RmiContext rmiContext, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 skillId)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.C2BT_RelaySkillStart;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, skillId);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.C2BT_RelaySkillStart);
        }
        public bool C2BT_RelaySkillStart(HostID[] remotes, RmiContext rmiContext, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 skillId)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.C2BT_RelaySkillStart;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, skillId);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.C2BT_RelaySkillStart);
        }

        public const string RmiName_C2BT_RelaySkillRelayInfo = "";
        /// <summary>
        /// SkillStart's four integers followed by a SkillRelayDataInfos. Because the object is
        /// appended last, a reader can take the four fixed Int32 fields before decoding it.
        /// </summary>
        public bool C2BT_RelaySkillRelayInfo(HostID remote, RmiContext rmiContext, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 skillId, MafiaPacket.SkillRelayDataInfos data)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.C2BT_RelaySkillRelayInfo;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, skillId);
            MafiaMarshaler.Write(__msg, data);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.C2BT_RelaySkillRelayInfo);
        }
        public bool C2BT_RelaySkillRelayInfo(HostID[] remotes, RmiContext rmiContext, Int32 player_id, Int32 unit_id, Int32 gun_idx, Int32 skillId, MafiaPacket.SkillRelayDataInfos data)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.C2BT_RelaySkillRelayInfo;
            __msg.Write(__id);
            Marshaler.Write(__msg, player_id);
            Marshaler.Write(__msg, unit_id);
            Marshaler.Write(__msg, gun_idx);
            Marshaler.Write(__msg, skillId);
            MafiaMarshaler.Write(__msg, data);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.C2BT_RelaySkillRelayInfo);
        }

        public const string RmiName_C2BT_RelayZoomInfo = "";
        /// <summary>
        /// BattleInfo, then the bool bZoom. The bool must follow the object, matching the write
        /// order used by both overloads.
        /// </summary>
        public bool C2BT_RelayZoomInfo(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, bool bZoom)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.C2BT_RelayZoomInfo;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            Marshaler.Write(__msg, bZoom);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.C2BT_RelayZoomInfo);
        }
        public bool C2BT_RelayZoomInfo(HostID[] remotes, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, bool bZoom)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.C2BT_RelayZoomInfo;
            __msg.Write(__id);
            MafiaMarshaler.Write(__msg, battle_info);
            Marshaler.Write(__msg, bZoom);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.C2BT_RelayZoomInfo);
        }
        public const string RmiName_RTTCheck = "";
        /// <summary>
        /// The payload is the ID alone. The target hosts and the caller's RmiContext are the only
        /// other inputs that reach RmiSend.
        /// </summary>
        public bool RTTCheck(HostID remote, RmiContext rmiContext)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.RTTCheck;
            __msg.Write(__id);
            HostID[] __remotes = new HostID[1];
            __remotes[0] = remote;
            return RmiSend(__remotes, rmiContext, __msg, String.Empty, Common.RTTCheck);
        }
        public bool RTTCheck(HostID[] remotes, RmiContext rmiContext)
        {
            Message __msg = new Message();
            __msg.SimplePacketMode = core.IsSimplePacketMode();
            RmiID __id = Common.RTTCheck;
            __msg.Write(__id);
            return RmiSend(remotes, rmiContext, __msg, String.Empty, Common.RTTCheck);
        }

        public const string RmiName_First = "";

        /// <summary>
        /// Returns the static Common.RmiIDList array itself rather than a copy made here. A caller
        /// that writes into the returned array changes the same array every later call returns.
        /// </summary>
        public override RmiID[] GetRmiIDList()
        {
            return Common.RmiIDList;
        }
    }
}
