/*
 * Plain data carriers for battle traffic: one user's battle summary, start, option and loading
 * settings, HP and damage records, bullet shots, status-effect and skill targets, skill relay
 * key/value pairs and a raw byte relay. The types have no behaviour beyond constructors, which
 * either set defaults or copy arguments into fields. Nesting runs HPInfo to HPInfoUnit to a
 * UnitInfo plus a DamageTypeUnit list; BulletInfo, StatusEffectTargetInfos, SkillTargetInfos and
 * SkillRelayDataInfos each wrap one list. Each of these list holders also carries its own int
 * count field, and nothing here keeps that count in step with the list's Count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MafiaPacket
{
    /// <summary>
    /// One user's totals for a single battle, with most stats kept in pairs whose fields end in _1
    /// and _2, plus grenade and driver damage split into Shooter and Car totals.
    /// </summary>
    public class BattleHistory
    {
        public ulong nUserId;

        public int nTotalDmg;

        public int nGunId_1;
        public int nGunId_2;
        public int nSkillId_1;
        public int nSkillId_2;
        public float fAccuracy_rate_1;
        public float fAccuracy_rate_2;
        public float fHeadAccuracy_rate_1;
        public float fHeadAccuracy_rate_2;

        public int nTotalDmg_Shooter_1;
        public int nTotalDmg_Shooter_2;
        public int nTotalDmg_Car_1;
        public int nTotalDmg_Car_2;

        public int nTotal_Skill_dmg_Shooter_1;
        public int nTotal_Skill_dmg_Shooter_2;
        public int nTotal_Skill_dmg_Car_1;
        public int nTotal_Skill_dmg_Car_2;
        
        public int nTotal_GrenadeDmg_Shooter;
        public int nTotal_GrenadeDmg_Car;

        public int nTotal_DriverDmg_Shooter;
        public int nTotal_DriverDmg_Car;
        
        public int nPlaytimeSec;
        public int nUserLevel;
        public int nShooterLevel;
        public int nGunLevel_1;
        public int nGunLevel_2;
        public int nCarLevel;

        /// <summary>
        /// Leaves every field at the C# default of zero, so an instance built this way reports no
        /// damage, accuracy or levels until the fields are set one by one.
        /// </summary>
        public BattleHistory( )
        {

        }

        /// <summary>
        /// Copies each argument straight into the field of the same name, with no checks, clamping
        /// or recomputation. For example, nTotalDmg is not rebuilt from the shooter, car, skill,
        /// grenade or driver parts. Most parameters are consecutive ints, so swapping two of them
        /// still compiles and puts the stat in the wrong field. The play-time argument is named
        /// _nPlayTime but is stored in nPlaytimeSec.
        /// </summary>
        public BattleHistory( ulong _nUserId, int _nTotalDmg,
            int _nGunId_1, int _nGunId_2 , int _nSkillId_1, int _nSkillId_2 , float _fAccuracy_rate_1, float _fAccuracy_rate_2 , float _fHeadAccuracy_rate_1, float _fHeadAccuracy_rate_2
            , int _nTotalDmg_Shooter_1, int _nTotalDmg_Shooter_2, int _nTotalDmg_Car_1, int _nTotalDmg_Car_2
            , int _nTotal_Skill_dmg_Shooter_1, int _nTotal_Skill_dmg_Shooter_2, int _nTotal_Skill_dmg_Car_1, int _nTotal_Skill_dmg_Car_2, int _nTotal_GrenadeDmg_Shooter, int _nTotal_GrenadeDmg_Car, int _nTotal_DriverDmg_Shooter, int _nTotal_DriverDmg_Car
            , int _nPlayTime, int _nUserLevel, int _nShooterLevel, int _nGunLevel_1, int _nGunLevel_2, int _nCarLevel)
        {
            nUserId = _nUserId;
            nTotalDmg = _nTotalDmg;

            nGunId_1 = _nGunId_1;
            nGunId_2 = _nGunId_2;
            nSkillId_1 = _nSkillId_1;
            nSkillId_2 = _nSkillId_2;
            fAccuracy_rate_1 = _fAccuracy_rate_1;
            fAccuracy_rate_2 = _fAccuracy_rate_2;
            fHeadAccuracy_rate_1 = _fHeadAccuracy_rate_1;
            fHeadAccuracy_rate_2 = _fHeadAccuracy_rate_2;

            nTotalDmg_Shooter_1 = _nTotalDmg_Shooter_1;
            nTotalDmg_Shooter_2 = _nTotalDmg_Shooter_2;
            nTotalDmg_Car_1 = _nTotalDmg_Car_1;
            nTotalDmg_Car_2 = _nTotalDmg_Car_2;

            nTotal_Skill_dmg_Shooter_1 = _nTotal_Skill_dmg_Shooter_1;
            nTotal_Skill_dmg_Shooter_2 = _nTotal_Skill_dmg_Shooter_2;
            nTotal_Skill_dmg_Car_1 = _nTotal_Skill_dmg_Car_1;
            nTotal_Skill_dmg_Car_2 = _nTotal_Skill_dmg_Car_2;

            nTotal_GrenadeDmg_Shooter = _nTotal_GrenadeDmg_Shooter;
            nTotal_GrenadeDmg_Car = _nTotal_GrenadeDmg_Car;

            nTotal_DriverDmg_Shooter = _nTotal_DriverDmg_Shooter;
            nTotal_DriverDmg_Car = _nTotal_DriverDmg_Car;
            
            nPlaytimeSec = _nPlayTime;
            nUserLevel = _nUserLevel;
            nShooterLevel = _nShooterLevel;
            nGunLevel_1 = _nGunLevel_1;
            nGunLevel_2 = _nGunLevel_2;
            nCarLevel = _nCarLevel;
        }

    };

    public class BattleStartInfo
    {
        // C++ C2R_BATTLE_START_INFO_NFY
        public string  room_id;
        public ulong user_id;
        public ulong vs_user_id;

        /// <summary>
        /// room_id stays null and both user ids stay 0 until a caller assigns them.
        /// </summary>
        public BattleStartInfo()
        {

        }
    }

    public class BattleStartParam
    {
        // 클 -> 배틀서버 , p2p방의 호스트가 보낸다.
        public bool is_time_limited;
        public int battle_time;


        /// <summary>
        /// Starts as not time-limited with battle_time 0, the same values the fields would get by
        /// default.
        /// </summary>
        public BattleStartParam()
        {
            is_time_limited = false;
            battle_time = 0;
        }
    }

    public class BattleOptionInfo
    {

        public int map_id;
        public GameMode game_mode;

        /// <summary>
        /// map_id starts at 0 and game_mode at the enum's zero value, because nothing is assigned
        /// here.
        /// </summary>
        public BattleOptionInfo()
        {

        }

    }

    public class LoadingInfo
    {
        public int start_point;
        public int battle_map_id;

        /// <summary>
        /// start_point and battle_map_id both start at 0.
        /// </summary>
        public LoadingInfo()
        {
         
        }

    }

    public class BattleInfo
    {
        // 모든 클라이언트의 컨트롤링 모드를 전환하기 위해 보낸다.
	    // C++ - C2R_BATTLE_INFO_NFY

        //player_id는 구조체 내에서 참조하지 않고 있음.
        public int player_id;
        public int unit_id;

        public BattleInfo()
        {

        }
    }

    /// <summary>
    /// One entry of an HPInfoUnit's damage_type_list, pairing HP values with the attacker's actor
    /// and gun ids, a target point and a shot time.
    /// </summary>
    public class DamageTypeUnit
    {
        public float hp;
        public float hp_regen_max;
        public int attack_type;
        public int defense_type;
        public int hp_effect;
        public int shiled_hp;
        public int attack_actor_id;
        public int attack_gun_id;
        public float target_x;
        public float target_y;
        public float target_z;
        public float shot_time;

        public DamageTypeUnit()
        {

        }

    }

    public class UnitInfo
    {

        public int unit_id;

        public UnitInfo()
        {

        }

    }

    /// <summary>
    /// HP and damage records for one unit. damage_type_list_count sits beside damage_type_list and
    /// must be set separately from it.
    /// </summary>
    public class HPInfoUnit
    {

        public UnitInfo unit_info;
        public int damage_type_list_count;
        public List<DamageTypeUnit> damage_type_list;

        /// <summary>
        /// Creates the UnitInfo and an empty list, so neither reference is null on a new instance.
        /// The count starts at 0, which matches the empty list.
        /// </summary>
        public HPInfoUnit()
        {
            unit_info = new UnitInfo();
            damage_type_list_count = 0;
            damage_type_list = new List<DamageTypeUnit>();
        }

    }

    public class HPInfo
    {
        public int hpinfo_unit_count;
        public List<HPInfoUnit> hpinfo_unit_list;
        
         /// <summary>
         /// Starts with an empty unit list and a count of 0. Adding to hpinfo_unit_list does not
         /// change hpinfo_unit_count.
         /// </summary>
         public HPInfo()
         {
             hpinfo_unit_count = 0;
             hpinfo_unit_list = new List<HPInfoUnit>();
         }
    }

    /// <summary>
    /// One fired bullet: who fired it, attack and defence types, timing, checker coordinates,
    /// bullet index, charge rate, critical flag and target point.
    /// </summary>
    public class BulletUnit
    {
        
        public int player_id;
        public int unit_id;
        public int attack_type;
        public int defense_type;
        public float shot_time;
        public float bullet_checker_x;
        public float bullet_checker_y;
        public int bullet_index;
        public float fChargingTimeRate;
	    public bool bCritical;
        public float target_x;
        public float target_y;
        public float target_z;

        public BulletUnit()
        {
            
        }

        /// <summary>
        /// The parameter order differs from the field order. bullet_x and bullet_y come before
        /// time, while the fields list shot_time before the checker coordinates. A positional call
        /// must follow the parameter order.
        /// </summary>
        public BulletUnit(int pid, int uid, int atype, int dtype, float bullet_x, float bullet_y, float time, int bullet_idx , float fChargingT, bool _bCritical, 
            float _target_x, float _target_y, float _target_z , int _stId)
        {
            player_id = pid;
            unit_id = uid;
            attack_type = atype;
            defense_type = dtype;
            shot_time = time;
            bullet_checker_x = bullet_x;
            bullet_checker_y = bullet_y;
            bullet_index = bullet_idx;
            fChargingTimeRate = fChargingT;
            bCritical = _bCritical;
            target_x = _target_x;
            target_y = _target_y;
            target_z = _target_z;
        }

    }

    public class BulletInfo
    {
        public int spend_count;
        public int unit_count;
	    public int gun_id;
        public List<BulletUnit> unit_list;

        /// <summary>
        /// Only unit_list is created here. spend_count, unit_count and gun_id start at 0, and
        /// unit_count does not follow the list's size by itself.
        /// </summary>
        public BulletInfo()
        {
            unit_list = new List<BulletUnit>();
        }

    }


    public class StatusEffectTarget
    {
        public int player_id;
        public int unit_id;
        public int gun_idx;
        public int statueEffectId;

        /// <summary>
        /// Sets every id to 0 explicitly; a target built this way names player 0, unit 0.
        /// </summary>
        public StatusEffectTarget()
        {
            player_id = 0;
            unit_id = 0;
            gun_idx = 0;
            statueEffectId = 0;
        }

    }

    public class StatusEffectTargetInfos
    {
        public int unit_count_;
        public List<StatusEffectTarget> StatusEffectTarget_list;

        /// <summary>
        /// Empty target list with unit_count_ 0; the count is kept by hand like the other list
        /// holders.
        /// </summary>
        public StatusEffectTargetInfos()
        {
            unit_count_ = 0;
            StatusEffectTarget_list = new List<StatusEffectTarget>();
        }
    }

    public class SkillTarget
    {
        public int player_id_;
        public int unit_id_;
        public int skill_id_;
        public int gun_id_;
        public int nDamageId_;
        public float fDamage_Percent_;
        public int nSeid_;

	    /// <summary>
	    /// Zeroes every field, including fDamage_Percent_ at 0.0f, so an unset target carries no
	    /// damage percentage.
	    /// </summary>
	    public SkillTarget()
        {
            player_id_ = 0;
            unit_id_ = 0;
            skill_id_ = 0;
            gun_id_ = 0;
            nDamageId_ = 0;
            fDamage_Percent_ = 0.0f;
            nSeid_ = 0;
        }

    }

    public class SkillTargetInfos
    {
        public int unit_count_;
        public List<SkillTarget> SkillTarget_list;

        /// <summary>
        /// Same pattern: the list starts empty, unit_count_ starts at 0, and each must be updated
        /// on its own.
        /// </summary>
        public SkillTargetInfos()
        {
            unit_count_ = 0;
            SkillTarget_list = new List<SkillTarget>();
        }
    }

    public class SkillRelayData
    {
        public string skey;
        public string sdata;

        /// <summary>
        /// skey and sdata stay null until assigned.
        /// </summary>
        public SkillRelayData()
        {

        }
    }

    // <SKEY 종류 리스트> GRENADE , TIME_STOP , COMET 
    public class SkillRelayDataInfos
    {
        public int datatype;    // 스킬ID
        public int unit_count_;
        public List<SkillRelayData> SkillRelayData_list_;

        /// <summary>
        /// datatype starts at 0 and the relay list starts empty with a count of 0.
        /// </summary>
        public SkillRelayDataInfos()
        {
            datatype = 0;
            unit_count_ = 0;
            SkillRelayData_list_ = new List<SkillRelayData>();
        }
    }

    // Data Relay
    public class BattleData
    {
        public int battle_data_type;
        public int dummy_data_count;
        public byte[] dummy_data;

        /// <summary>
        /// dummy_data is not allocated and stays null, while dummy_data_count is 0. Code that reads
        /// the buffer needs an array assigned first.
        /// </summary>
        public BattleData()
        {
            battle_data_type = 0;
            dummy_data_count = 0;
        }
    }

}
