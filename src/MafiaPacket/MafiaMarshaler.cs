/*
 * Converts the game's battle and spawn structures to and from ProudNet Message streams through
 * static Read/Write overload pairs on a Marshaler subclass. The stream carries no field tags, so
 * each Read consumes fields in exactly the order its matching Write emits them, and changing one
 * side alone shifts every later field. Lists travel as a count followed by that many elements.
 * Readers pass each count through IsCountInRange before looping and return false when it fails.
 * Enum fields are sent as int and cast back, and nested structures are written inline rather than
 * through the element overloads.
 */
using System;
using System.Collections.Generic;
using Nettention.Proud;


namespace MafiaPacket
{
    /// <summary>
    /// The compiler picks an overload from the compile-time type of the value argument. Read
    /// signals a rejected length prefix by returning false, while Write has no failure result of
    /// its own.
    /// </summary>
    public class MafiaMarshaler : Marshaler
    {
        // 수신한 개수가 음수이거나 메시지에 남은 바이트 수를 넘는지 확인
        private static bool IsCountInRange(Message msg, long count)
        {
            // Every element takes at least one byte, so a count above the unread byte total can
            // never be satisfied and is refused before any loop. With Length 40 and ReadOffset 36,
            // counts 0 to 4 pass while 5 and -1 fail. The long parameter lets an int count widen
            // here without overflow in the comparison.
            return count >= 0 && count <= msg.Length - msg.ReadOffset;
        }

        /// <summary>
        /// Reads a scalar-encoded count followed by that many ulong values. If the count is
        /// rejected, it returns false with valuse still null. If an element read fails, it returns
        /// false with valuse holding the elements read so far.
        /// </summary>
        public static bool Read(Message msg, out List<ulong> valuse)
        {
            // Set first because an out parameter must be assigned on every path, including the
            // early false returns.
            valuse = null;

            int count = 0;
            // ReadScalar pairs with the WriteScalar call in Write below, so both methods must keep
            // the same count encoding.
            if (!msg.ReadScalar(ref count))
                return false;
            if (!IsCountInRange(msg, count))
                return false;

            // The list is created only after the count passes, which is why a rejected count
            // leaves valuse null.
            valuse = new List<ulong>();
            for (int i = 0; i < count; ++i)
            {
                ulong tempValue = 0;
                if (!msg.Read(out tempValue))
                    return false;
                valuse.Add(tempValue);
            }

            return true;
        }

        /// <summary>
        /// The prefix is the list's own Count, so it always agrees with the elements that follow. A
        /// null list throws on the Count access.
        /// </summary>
        public static void Write(Message msg, List<ulong> valuse)
        {
            msg.WriteScalar(valuse.Count);
            for (int i = 0; i < valuse.Count; ++i)
            {
                msg.Write(valuse[i]);
            }
            return;
        }

        /// <summary>
        /// Reads spawn type, spawn_id, then the six unit_id_info fields, in the same order as the
        /// Write below. The method always returns true.
        /// </summary>
        public static bool Read(Message msg, out SpawnedContextInfo value)
        {
            value = new SpawnedContextInfo();

            // The enum travels as an int. Casting it back does not check that the number names a
            // defined SpawnTypeEnum member, so any int received is kept as it is.
            int iSpawnType;
            msg.Read(out iSpawnType);
            value.spawn_type = (SpawnTypeEnum)iSpawnType;
            msg.Read(out value.spawn_id);
            msg.Read(out value.unit_id_info.player_id);
            msg.Read(out value.unit_id_info.team_id);
            msg.Read(out value.unit_id_info.shooter_id);
            msg.Read(out value.unit_id_info.driver_id);
            msg.Read(out value.unit_id_info.car_id);
            msg.Read(out value.unit_id_info.nPositionRandomValue);

            return true;
        }

        /// <summary>
        /// This field order is the layout that SpawnInfo, WaveInfo and PlayerSpawnInfos repeat
        /// inline. A change here has to be copied into each of those readers and writers.
        /// </summary>
        public static void Write(Message msg, SpawnedContextInfo value)
        {
            int iSpawnType = (int)value.spawn_type;
            msg.Write(iSpawnType);
            msg.Write(value.spawn_id);
            msg.Write(value.unit_id_info.player_id);
            msg.Write(value.unit_id_info.team_id);
            msg.Write(value.unit_id_info.shooter_id);
            msg.Write(value.unit_id_info.driver_id);
            msg.Write(value.unit_id_info.car_id);
            msg.Write(value.unit_id_info.nPositionRandomValue);
        }

        /// <summary>
        /// SpawnInfo puts spawn_table_id and is_vip in front of the SpawnedContextInfo layout. The
        /// nested fields are read straight into value.spawned_context_info rather than through the
        /// overload above.
        /// </summary>
        public static bool Read(Message msg, out SpawnInfo value)
        {
            value = new SpawnInfo();

            msg.Read(out value.spawn_table_id);
            msg.Read(out value.is_vip);
            int iSpawnType;
            msg.Read(out iSpawnType);
            value.spawned_context_info.spawn_type = (SpawnTypeEnum)iSpawnType;
            msg.Read(out value.spawned_context_info.spawn_id);
            msg.Read(out value.spawned_context_info.unit_id_info.player_id);
            msg.Read(out value.spawned_context_info.unit_id_info.team_id);
            msg.Read(out value.spawned_context_info.unit_id_info.shooter_id);
            msg.Read(out value.spawned_context_info.unit_id_info.driver_id);
            msg.Read(out value.spawned_context_info.unit_id_info.car_id);
            msg.Read(out value.spawned_context_info.unit_id_info.nPositionRandomValue);

            return true;
        }

        public static void Write(Message msg, SpawnInfo value)
        {
            msg.Write(value.spawn_table_id);
            msg.Write(value.is_vip);
            int iSpawnType = (int)value.spawned_context_info.spawn_type;
            msg.Write(iSpawnType);
            msg.Write(value.spawned_context_info.spawn_id);
            msg.Write(value.spawned_context_info.unit_id_info.player_id);
            msg.Write(value.spawned_context_info.unit_id_info.team_id);
            msg.Write(value.spawned_context_info.unit_id_info.shooter_id);
            msg.Write(value.spawned_context_info.unit_id_info.driver_id);
            msg.Write(value.spawned_context_info.unit_id_info.car_id);
            msg.Write(value.spawned_context_info.unit_id_info.nPositionRandomValue);
        }

        /// <summary>
        /// Reads wave_index, then spawn_count, then that many records in the SpawnInfo layout,
        /// appending each one to value.spawns. Returns false only when spawn_count fails the range
        /// check.
        /// </summary>
        public static bool Read(Message msg, out WaveInfo value)
        {
            value = new WaveInfo();

            msg.Read(out value.wave_index);

            msg.Read(out value.spawn_count);
            if (!IsCountInRange(msg, value.spawn_count))
                return false;
            // Each pass builds a fresh SpawnInfo, so no field values carry over from the previous
            // element.
            for (int i = 0; i < value.spawn_count; ++i)
            {
                SpawnInfo spawn_info = new SpawnInfo();

                msg.Read(out spawn_info.spawn_table_id);
                msg.Read(out spawn_info.is_vip);
                int iSpawnType;
                msg.Read(out iSpawnType);
                spawn_info.spawned_context_info.spawn_type = (SpawnTypeEnum)iSpawnType;
                msg.Read(out spawn_info.spawned_context_info.spawn_id);
                msg.Read(out spawn_info.spawned_context_info.unit_id_info.player_id);
                msg.Read(out spawn_info.spawned_context_info.unit_id_info.team_id);
                msg.Read(out spawn_info.spawned_context_info.unit_id_info.shooter_id);
                msg.Read(out spawn_info.spawned_context_info.unit_id_info.driver_id);
                msg.Read(out spawn_info.spawned_context_info.unit_id_info.car_id);
                msg.Read(out spawn_info.spawned_context_info.unit_id_info.nPositionRandomValue);

                value.spawns.Add(spawn_info);
            }

            return true;
        }

        /// <summary>
        /// The prefix is spawns.Count rather than spawn_count, so it matches the records emitted
        /// whatever spawn_count holds.
        /// </summary>
        public static void Write(Message msg, WaveInfo value)
        {
            msg.Write(value.wave_index);
            msg.Write(value.spawns.Count);
            foreach (SpawnInfo spawn in value.spawns)
            {
                msg.Write(spawn.spawn_table_id);
                msg.Write(spawn.is_vip);
                int iSpawnType = (int)spawn.spawned_context_info.spawn_type;
                msg.Write(iSpawnType);

                msg.Write(spawn.spawned_context_info.spawn_id);
                msg.Write(spawn.spawned_context_info.unit_id_info.player_id);
                msg.Write(spawn.spawned_context_info.unit_id_info.team_id);
                msg.Write(spawn.spawned_context_info.unit_id_info.shooter_id);
                msg.Write(spawn.spawned_context_info.unit_id_info.driver_id);
                msg.Write(spawn.spawned_context_info.unit_id_info.car_id);
                msg.Write(spawn.spawned_context_info.unit_id_info.nPositionRandomValue);
            }
        }

        /// <summary>
        /// Reads unit_count_ and then that many records in the shared SpawnedContextInfo layout,
        /// appending each to spawns_.
        /// </summary>
        public static bool Read(Message msg, out PlayerSpawnInfos value)
        {
            value = new PlayerSpawnInfos();

            msg.Read(out value.unit_count_);
            if (!IsCountInRange(msg, value.unit_count_))
                return false;
            for (int i = 0; i < value.unit_count_; ++i)
            {
                SpawnedContextInfo unit_info = new SpawnedContextInfo();
                int iSpawnType;
                msg.Read(out iSpawnType);
                unit_info.spawn_type = (SpawnTypeEnum)iSpawnType;
                msg.Read(out unit_info.spawn_id);
                msg.Read(out unit_info.unit_id_info.player_id);
                msg.Read(out unit_info.unit_id_info.team_id);
                msg.Read(out unit_info.unit_id_info.shooter_id);
                msg.Read(out unit_info.unit_id_info.driver_id);
                msg.Read(out unit_info.unit_id_info.car_id);
                msg.Read(out unit_info.unit_id_info.nPositionRandomValue);

                value.spawns_.Add(unit_info);
            }

            return true;
        }

        public static void Write(Message msg, PlayerSpawnInfos value)
        {
            // Here the prefix is the stored unit_count_ field, not spawns_.Count, so unit_count_
            // must equal the list length for the reader to stay aligned. With unit_count_ 3 and
            // two list entries, the reader would take a third record from whatever bytes follow.
            msg.Write(value.unit_count_);
            foreach (SpawnedContextInfo unit_info in value.spawns_)
            {
                int iSpawnType = (int)unit_info.spawn_type;
                msg.Write(iSpawnType);

                msg.Write(unit_info.spawn_id);
                msg.Write(unit_info.unit_id_info.player_id);
                msg.Write(unit_info.unit_id_info.team_id);
                msg.Write(unit_info.unit_id_info.shooter_id);
                msg.Write(unit_info.unit_id_info.driver_id);
                msg.Write(unit_info.unit_id_info.car_id);
                msg.Write(unit_info.unit_id_info.nPositionRandomValue);
            }
        }
        //C-213. 배틀 결과 info의 히스토리 부분 관련 된 마샬링 함수
        public static bool Read(Message msg, out BattleEndInfo value)
        {
            value = new BattleEndInfo();

            // The fixed header comes first: the two team ids, EndState, then the last-damage
            // fields, with their source enum sent as int.
            msg.Read(out value.winner_team_id);
            msg.Read(out value.loser_team_id);
            msg.Read(out value.EndState);
            int iLastDamage;
            msg.Read(out iLastDamage);
            value.l_d_info.FromWhere = (EnumLastDamageInfo)iLastDamage;
            msg.Read(out value.l_d_info.nId);
            msg.Read(out value.l_d_info.nType);
            msg.Read(out value.l_d_info.fDamage);

            // The history count is this structure's only length prefix. It is range-checked after
            // the header, so it is compared with the bytes left for the records.
            msg.Read(out value.BattleHistory_infos_Count);
            if (!IsCountInRange(msg, value.BattleHistory_infos_Count))
                return false;
            for (int i = 0; i < value.BattleHistory_infos_Count; ++i)
            {
                // Each record here carries nGunId_1/2 and nSkillId_1/2, which the standalone
                // BattleHistory overload below does not. The two BattleHistory layouts therefore
                // cannot be swapped for one another.
                BattleHistory temp = new BattleHistory();
                msg.Read(out temp.nUserId);
                msg.Read(out temp.nTotalDmg);
                msg.Read(out temp.nGunId_1);
                msg.Read(out temp.nGunId_2);
                msg.Read(out temp.nSkillId_1);
                msg.Read(out temp.nSkillId_2);
                msg.Read(out temp.fAccuracy_rate_1);
                msg.Read(out temp.fAccuracy_rate_2);
                msg.Read(out temp.fHeadAccuracy_rate_1);
                msg.Read(out temp.fHeadAccuracy_rate_2);
                msg.Read(out temp.nTotalDmg_Shooter_1);
                msg.Read(out temp.nTotalDmg_Shooter_2);
                msg.Read(out temp.nTotalDmg_Car_1);
                msg.Read(out temp.nTotalDmg_Car_2);
                msg.Read(out temp.nTotal_Skill_dmg_Shooter_1);
                msg.Read(out temp.nTotal_Skill_dmg_Shooter_2);
                msg.Read(out temp.nTotal_Skill_dmg_Car_1);
                msg.Read(out temp.nTotal_Skill_dmg_Car_2);
                msg.Read(out temp.nTotal_GrenadeDmg_Shooter);
                msg.Read(out temp.nTotal_GrenadeDmg_Car);
                msg.Read(out temp.nTotal_DriverDmg_Shooter);
                msg.Read(out temp.nTotal_DriverDmg_Car);
                msg.Read(out temp.nPlaytimeSec);
                msg.Read(out temp.nUserLevel);
                msg.Read(out temp.nShooterLevel);
                msg.Read(out temp.nGunLevel_1);
                msg.Read(out temp.nGunLevel_2);
                msg.Read(out temp.nCarLevel);

                value.BattleHistory_infos.Add(temp);
            }

            return true;
        }

        /// <summary>
        /// Mirrors the reader: the header, then BattleHistory_infos_Count, then the records with
        /// the gun and skill ids included.
        /// </summary>
        public static void Write(Message msg, BattleEndInfo value)
        {
            msg.Write(value.winner_team_id);
            msg.Write(value.loser_team_id);
            msg.Write(value.EndState);
            int iLastDamage = (int)value.l_d_info.FromWhere;
            msg.Write(iLastDamage);
            msg.Write(value.l_d_info.nId);
            msg.Write(value.l_d_info.nType);
            msg.Write(value.l_d_info.fDamage);

            // The stored count is written, not BattleHistory_infos.Count. The two must agree for
            // the reader to consume exactly the records that follow.
            msg.Write(value.BattleHistory_infos_Count);

            foreach (BattleHistory info in value.BattleHistory_infos)
            {
                msg.Write(info.nUserId);
                msg.Write(info.nTotalDmg);
                msg.Write(info.nGunId_1);
                msg.Write(info.nGunId_2);
                msg.Write(info.nSkillId_1);
                msg.Write(info.nSkillId_2);
                msg.Write(info.fAccuracy_rate_1);
                msg.Write(info.fAccuracy_rate_2);
                msg.Write(info.fHeadAccuracy_rate_1);
                msg.Write(info.fHeadAccuracy_rate_2);
                msg.Write(info.nTotalDmg_Shooter_1);
                msg.Write(info.nTotalDmg_Shooter_2);
                msg.Write(info.nTotalDmg_Car_1);
                msg.Write(info.nTotalDmg_Car_2);
                msg.Write(info.nTotal_Skill_dmg_Shooter_1);
                msg.Write(info.nTotal_Skill_dmg_Shooter_2);
                msg.Write(info.nTotal_Skill_dmg_Car_1);
                msg.Write(info.nTotal_Skill_dmg_Car_2);
                msg.Write(info.nTotal_GrenadeDmg_Shooter);
                msg.Write(info.nTotal_GrenadeDmg_Car);
                msg.Write(info.nTotal_DriverDmg_Shooter);
                msg.Write(info.nTotal_DriverDmg_Car);
                msg.Write(info.nPlaytimeSec);
                msg.Write(info.nUserLevel);
                msg.Write(info.nShooterLevel);
                msg.Write(info.nGunLevel_1);
                msg.Write(info.nGunLevel_2);
                msg.Write(info.nCarLevel);
            }
        }

        /// <summary>
        /// Reads the 24-field standalone layout. nGunId_1/2 and nSkillId_1/2 are not read and keep
        /// whatever new BattleHistory() gave them.
        /// </summary>
        public static bool Read(Message msg, out BattleHistory value)
        {
            value = new BattleHistory();

            msg.Read(out value.nUserId);
            msg.Read(out value.nTotalDmg);
            msg.Read(out value.fAccuracy_rate_1);
            msg.Read(out value.fAccuracy_rate_2);
            msg.Read(out value.fHeadAccuracy_rate_1);
            msg.Read(out value.fHeadAccuracy_rate_2);
            msg.Read(out value.nTotalDmg_Shooter_1);
            msg.Read(out value.nTotalDmg_Shooter_2);
            msg.Read(out value.nTotalDmg_Car_1);
            msg.Read(out value.nTotalDmg_Car_2);
            msg.Read(out value.nTotal_Skill_dmg_Shooter_1);
            msg.Read(out value.nTotal_Skill_dmg_Shooter_2);
            msg.Read(out value.nTotal_Skill_dmg_Car_1);
            msg.Read(out value.nTotal_Skill_dmg_Car_2);
            msg.Read(out value.nTotal_GrenadeDmg_Shooter);
            msg.Read(out value.nTotal_GrenadeDmg_Car);
            msg.Read(out value.nTotal_DriverDmg_Shooter);
            msg.Read(out value.nTotal_DriverDmg_Car);
            msg.Read(out value.nPlaytimeSec);
            msg.Read(out value.nUserLevel);
            msg.Read(out value.nShooterLevel);
            msg.Read(out value.nGunLevel_1);
            msg.Read(out value.nGunLevel_2);
            msg.Read(out value.nCarLevel);

            return true;
        }

        /// <summary>
        /// Writes the same 24 fields in the same order as the reader above, without the gun and
        /// skill ids.
        /// </summary>
        public static void Write(Message msg, BattleHistory value)
        {
            msg.Write(value.nUserId);
            msg.Write(value.nTotalDmg);
            msg.Write(value.fAccuracy_rate_1);
            msg.Write(value.fAccuracy_rate_2);
            msg.Write(value.fHeadAccuracy_rate_1);
            msg.Write(value.fHeadAccuracy_rate_2);
            msg.Write(value.nTotalDmg_Shooter_1);
            msg.Write(value.nTotalDmg_Shooter_2);
            msg.Write(value.nTotalDmg_Car_1);
            msg.Write(value.nTotalDmg_Car_2);
            msg.Write(value.nTotal_Skill_dmg_Shooter_1);
            msg.Write(value.nTotal_Skill_dmg_Shooter_2);
            msg.Write(value.nTotal_Skill_dmg_Car_1);
            msg.Write(value.nTotal_Skill_dmg_Car_2);
            msg.Write(value.nTotal_GrenadeDmg_Shooter);
            msg.Write(value.nTotal_GrenadeDmg_Car);
            msg.Write(value.nTotal_DriverDmg_Shooter);
            msg.Write(value.nTotal_DriverDmg_Car);
            msg.Write(value.nPlaytimeSec);
            msg.Write(value.nUserLevel);
            msg.Write(value.nShooterLevel);
            msg.Write(value.nGunLevel_1);
            msg.Write(value.nGunLevel_2);
            msg.Write(value.nCarLevel);
        }

        /// <summary>
        /// Fixed three-field record of room_id, user_id and vs_user_id. There is no length prefix,
        /// so the method always returns true.
        /// </summary>
        public static bool Read(Message msg, out BattleStartInfo value)
        {
            value = new BattleStartInfo();

            msg.Read(out value.room_id);
            msg.Read(out value.user_id);
            msg.Read(out value.vs_user_id);

            return true;
        }

        public static void Write(Message msg, BattleStartInfo value)
        {
            msg.Write(value.room_id);
            msg.Write(value.user_id);
            msg.Write(value.vs_user_id);
        }

        /// <summary>
        /// Two fixed fields, is_time_limited then battle_time. With no count to validate, the
        /// method always returns true.
        /// </summary>
        public static bool Read(Message msg, out BattleStartParam value)
        {
            value = new BattleStartParam();

            msg.Read(out value.is_time_limited);
            msg.Read(out value.battle_time);

            return true;
        }

        public static void Write(Message msg, BattleStartParam value)
        {
            msg.Write(value.is_time_limited);
            msg.Write(value.battle_time);
        }

        /// <summary>
        /// Reads map_id, then game_mode as an int cast back to GameMode.
        /// </summary>
        public static bool Read(Message msg, out BattleOptionInfo value)
        {
            value = new BattleOptionInfo();

            msg.Read(out value.map_id);
            int iGameMode;
            msg.Read(out iGameMode);
            value.game_mode = (GameMode)iGameMode;

            return true;
        }

        public static void Write(Message msg, BattleOptionInfo value)
        {
            msg.Write(value.map_id);
            // The cast is done inline rather than through a local, but the wire form is the same
            // int the reader casts back.
            msg.Write((int)value.game_mode);
        }

        /// <summary>
        /// Reads start_point then battle_map_id, with nothing to validate.
        /// </summary>
        public static bool Read(Message msg, out LoadingInfo value)
        {
            value = new LoadingInfo();

            msg.Read(out value.start_point);
            msg.Read(out value.battle_map_id);

            return true;
        }

        public static void Write(Message msg, LoadingInfo value)
        {
            msg.Write(value.start_point);
            msg.Write(value.battle_map_id);
        }

        /// <summary>
        /// Reads player_id then unit_id in the order Write emits them.
        /// </summary>
        public static bool Read(Message msg, out BattleInfo value)
        {
            value = new BattleInfo();

            msg.Read(out value.player_id);
            msg.Read(out value.unit_id);

            return true;
        }

        public static void Write(Message msg, BattleInfo value)
        {
            msg.Write(value.player_id);
            msg.Write(value.unit_id);
        }

        /// <summary>
        /// Two-level list: hpinfo_unit_count units, each with a unit_id, its own
        /// damage_type_list_count and that many twelve-field DamageTypeUnit records. If either
        /// count fails its range check, the whole read returns false and value is left partly
        /// filled.
        /// </summary>
        public static bool Read(Message msg, out HPInfo value)
        {
            value = new HPInfo();

            msg.Read(out value.hpinfo_unit_count);
            if (!IsCountInRange(msg, value.hpinfo_unit_count))
                return false;
            for (int i = 0; i < value.hpinfo_unit_count; ++i)
            {
                HPInfoUnit hpinfo_unit = new HPInfoUnit();
                msg.Read(out hpinfo_unit.unit_info.unit_id);
                msg.Read(out hpinfo_unit.damage_type_list_count);
                // The inner count is checked against the bytes left at this point, after the
                // earlier units have been read, so each unit is bounded separately.
                if (!IsCountInRange(msg, hpinfo_unit.damage_type_list_count))
                    return false;
                for (int j = 0; j < hpinfo_unit.damage_type_list_count; ++j)
                {
                    DamageTypeUnit type_unit = new DamageTypeUnit();
                    msg.Read(out type_unit.hp);
                    msg.Read(out type_unit.hp_regen_max);
                    msg.Read(out type_unit.attack_type);
                    msg.Read(out type_unit.defense_type);
                    msg.Read(out type_unit.hp_effect);
                    msg.Read(out type_unit.shiled_hp);
                    msg.Read(out type_unit.attack_actor_id);
                    msg.Read(out type_unit.attack_gun_id);
                    msg.Read(out type_unit.target_x);
                    msg.Read(out type_unit.target_y);
                    msg.Read(out type_unit.target_z);
                    msg.Read(out type_unit.shot_time);

                    hpinfo_unit.damage_type_list.Add(type_unit);
                }

                // A unit is appended only after its damage list is complete, so a unit whose inner
                // count fails is never added.
                value.hpinfo_unit_list.Add(hpinfo_unit);
            }

            return true;
        }

        /// <summary>
        /// Both counts come from stored fields, not list lengths. hpinfo_unit_count and each
        /// damage_type_list_count must therefore match their lists.
        /// </summary>
        public static void Write(Message msg, HPInfo value)
        {
            msg.Write(value.hpinfo_unit_count);
            foreach (HPInfoUnit hpinfo_unit in value.hpinfo_unit_list)
            {
                msg.Write(hpinfo_unit.unit_info.unit_id);
                msg.Write(hpinfo_unit.damage_type_list_count);
                foreach (DamageTypeUnit type_unit in hpinfo_unit.damage_type_list)
                {
                    msg.Write(type_unit.hp);
                    msg.Write(type_unit.hp_regen_max);
                    msg.Write(type_unit.attack_type);
                    msg.Write(type_unit.defense_type);
                    msg.Write(type_unit.hp_effect);
                    msg.Write(type_unit.shiled_hp);
                    msg.Write(type_unit.attack_actor_id);
                    msg.Write(type_unit.attack_gun_id);
                    msg.Write(type_unit.target_x);
                    msg.Write(type_unit.target_y);
                    msg.Write(type_unit.target_z);
                    msg.Write(type_unit.shot_time);
                }
            }
        }

        /// <summary>
        /// unit_count, spend_count and gun_id are all read before the range check. The check
        /// therefore measures what remains after the header, and each of the unit_count records
        /// then takes thirteen fields.
        /// </summary>
        public static bool Read(Message msg, out BulletInfo value)
        {
            value = new BulletInfo();

            msg.Read(out value.unit_count);
            msg.Read(out value.spend_count);
            msg.Read(out value.gun_id);
            if (!IsCountInRange(msg, value.unit_count))
                return false;
            for (int i = 0; i < value.unit_count; ++i)
            {
                BulletUnit unit = new BulletUnit();

                msg.Read(out unit.player_id);
                msg.Read(out unit.unit_id);
                msg.Read(out unit.attack_type);
                msg.Read(out unit.defense_type);
                msg.Read(out unit.shot_time);
                msg.Read(out unit.bullet_checker_x);
                msg.Read(out unit.bullet_checker_y);
                msg.Read(out unit.bullet_index);
                msg.Read(out unit.fChargingTimeRate);
                msg.Read(out unit.bCritical);
                msg.Read(out unit.target_x);
                msg.Read(out unit.target_y);
                msg.Read(out unit.target_z);

                value.unit_list.Add(unit);
            }

            return true;
        }

        public static void Write(Message msg, BulletInfo value)
        {
            // Writes unit_list.Count into the slot the reader loads as unit_count.
            msg.Write(value.unit_list.Count);
            msg.Write(value.spend_count);
            msg.Write(value.gun_id);
            foreach (BulletUnit unit in value.unit_list)
            {
                msg.Write(unit.player_id);
                msg.Write(unit.unit_id);
                msg.Write(unit.attack_type);
                msg.Write(unit.defense_type);
                msg.Write(unit.shot_time);
                msg.Write(unit.bullet_checker_x);
                msg.Write(unit.bullet_checker_y);
                msg.Write(unit.bullet_index);
                msg.Write(unit.fChargingTimeRate);
                msg.Write(unit.bCritical);
                msg.Write(unit.target_x);
                msg.Write(unit.target_y);
                msg.Write(unit.target_z);
            }
        }

        /// <summary>
        /// Reads unit_count_, then that many four-field targets: player_id, unit_id, gun_idx and
        /// statueEffectId.
        /// </summary>
        public static bool Read(Message msg, out StatusEffectTargetInfos value)
        {
            value = new StatusEffectTargetInfos();

            msg.Read(out value.unit_count_);
            if (!IsCountInRange(msg, value.unit_count_))
                return false;
            for (int i = 0; i < value.unit_count_; ++i)
            {
                StatusEffectTarget target = new StatusEffectTarget();
                msg.Read(out target.player_id);
                msg.Read(out target.unit_id);
                msg.Read(out target.gun_idx);
                msg.Read(out target.statueEffectId);
                value.StatusEffectTarget_list.Add(target);
            }

            return true;
        }

        public static void Write(Message msg, StatusEffectTargetInfos value)
        {
            // The prefix is the list's Count, so it always matches the number of targets written.
            msg.Write(value.StatusEffectTarget_list.Count);
            foreach (StatusEffectTarget target in value.StatusEffectTarget_list)
            {
                msg.Write(target.player_id);
                msg.Write(target.unit_id);
                msg.Write(target.gun_idx);
                msg.Write(target.statueEffectId);
            }
        }

        /// <summary>
        /// Reads unit_count_, then that many seven-field SkillTarget records, in the same order
        /// Write emits them.
        /// </summary>
        public static bool Read(Message msg, out SkillTargetInfos value)
        {
            value = new SkillTargetInfos();

            msg.Read(out value.unit_count_);
            if (!IsCountInRange(msg, value.unit_count_))
                return false;
            for (int i = 0; i < value.unit_count_; ++i)
            {
                SkillTarget target = new SkillTarget();
                msg.Read(out target.player_id_);
                msg.Read(out target.unit_id_);
                msg.Read(out target.skill_id_);
                msg.Read(out target.gun_id_);
                msg.Read(out target.nDamageId_);
                msg.Read(out target.fDamage_Percent_);
                msg.Read(out target.nSeid_);
                value.SkillTarget_list.Add(target);
            }
            return true;
        }

        public static void Write(Message msg, SkillTargetInfos value)
        {
            msg.Write(value.SkillTarget_list.Count);
            foreach (SkillTarget target in value.SkillTarget_list)
            {
                msg.Write(target.player_id_);
                msg.Write(target.unit_id_);
                msg.Write(target.skill_id_);
                msg.Write(target.gun_id_);
                msg.Write(target.nDamageId_);
                msg.Write(target.fDamage_Percent_);
                msg.Write(target.nSeid_);
            }
        }

        /// <summary>
        /// datatype comes before the count, followed by unit_count_ pairs of skey and sdata.
        /// </summary>
        public static bool Read(Message msg, out SkillRelayDataInfos value)
        {
            value = new SkillRelayDataInfos();

            msg.Read(out value.datatype);

            msg.Read(out value.unit_count_);
            if (!IsCountInRange(msg, value.unit_count_))
                return false;
            for (int i = 0; i < value.unit_count_; ++i)
            {
                SkillRelayData data = new SkillRelayData();
                msg.Read(out data.skey);
                msg.Read(out data.sdata);
                value.SkillRelayData_list_.Add(data);
            }
            return true;
        }

        public static void Write(Message msg, SkillRelayDataInfos value)
        {
            msg.Write(value.datatype);
            // The count is taken from SkillRelayData_list_, which keeps the prefix and the pairs
            // in step.
            msg.Write(value.SkillRelayData_list_.Count);
            foreach (SkillRelayData data in value.SkillRelayData_list_)
            {
                msg.Write(data.skey);
                msg.Write(data.sdata);
            }
        }

        /// <summary>
        /// Reads the byte count, then battle_data_type, then the raw payload. The count is
        /// range-checked only after battle_data_type has been consumed, so it is compared with the
        /// bytes actually left for the payload.
        /// </summary>
        public static bool Read(Message msg, out BattleData value)
        {
            value = new BattleData();

            msg.Read(out value.dummy_data_count);
            msg.Read(out value.battle_data_type);
            if (!IsCountInRange(msg, value.dummy_data_count))
                return false;
            //void* 타입 바이너리 데이터 카운트 만큼.. 읽어서 
            //값을 채워주 주어야한다 
            value.dummy_data = new byte[value.dummy_data_count];
            msg.Read(out value.dummy_data, value.dummy_data_count);

            return true;
        }

        /// <summary>
        /// Writes the length taken from the array itself, then battle_data_type, then the bytes,
        /// matching the reader's order. A null dummy_data throws at the Length access.
        /// </summary>
        public static void Write(Message msg, BattleData value)
        {
            msg.Write(value.dummy_data.Length);
            msg.Write(value.battle_data_type);
            msg.Write(value.dummy_data, value.dummy_data.Length);
        }
    }
}
