/*
 * Builds the SkillRelayDataInfos packets that skill states relay. Each packet gets a data type, a
 * unit count and a list of string key/value entries. The entries hold plain strings, unit IDs,
 * unit-and-gun ID pairs, an event name, or nothing. The array-based target builders return null
 * for a null array, and callers check for null before sending.
 */
using UnityEngine;
using System.Collections.Generic;
using MAFIA;
using MafiaPacket;


public class SkillDataConvertor
{

    /// <summary>
    /// A key/value pair fed to the list overload of CreateStringPacket.
    /// </summary>
    public class StringSet
    {
        public string key;
        public string data;
        public StringSet(string _key, string _data)
        {
            key = _key;
            data = _data;
        }
    }


    public static SkillRelayDataInfos CreateStringPacket(string key, string value)
    {
        var info = new SkillRelayDataInfos();

        info.datatype = (int)SKILL_RELAY_DATA_TYPE.STRING;
        info.unit_count_ = 1;
        info.SkillRelayData_list_ = new List<SkillRelayData>();

        var data = new SkillRelayData();
        data.skey = key;
        data.sdata = value;
        info.SkillRelayData_list_.Add(data);


        return info;
    }


    public static SkillRelayDataInfos CreateStringPacket(List<StringSet> set)
    {
        var info = new SkillRelayDataInfos();

        info.datatype = (int)SKILL_RELAY_DATA_TYPE.STRING;
        // The count equals the number of entries, so a three-item set gives unit_count_ 3; a null
        // set throws at set.Count.
        info.unit_count_ = set.Count;
        info.SkillRelayData_list_ = new List<SkillRelayData>();

        for (int i = 0; i < set.Count; ++i)
        {
            var data = new SkillRelayData();
            data.skey = set[i].key;
            data.sdata = set[i].data;
            info.SkillRelayData_list_.Add(data);
        }

        return info;
    }


    /// <summary>
    /// Prefers the gun. An object that resolves to a gun gives a packet with the unit ID and the
    /// gun's ID, a unit alone gives a unit-only packet, and neither gives null.
    /// </summary>
    public static SkillRelayDataInfos CreateTargetPacket(BattleObject testTarget)
    {
        GunBase gun = BattleObject.GetGun(testTarget);
        Unit unit = BattleObject.GetUnit(testTarget);
        if (gun != null)
        {
            return CreateTargetPacket(unit.unitBaseInfo.nUnitId, (int)gun.gunInfo.ID);
        }
        else if (unit != null)
        {
            return CreateTargetPacket(unit.unitBaseInfo.nUnitId);
        }

        return null;
    }


    public static SkillRelayDataInfos CreateTargetPacket(Unit[] units)
    {
        if (units == null)
        {
            return null;
        }

        var info = new SkillRelayDataInfos();

        info.datatype = (int)SKILL_RELAY_DATA_TYPE.UNITIDS;
        // Each unit adds one UNITIDS entry, so the count matches the list length; an empty array
        // gives count 0 and no entries.
        info.unit_count_ = units.Length;
        info.SkillRelayData_list_ = new List<SkillRelayData>();

        for (int i = 0; i < units.Length; ++i)
        {
            info.SkillRelayData_list_.Add(CreateSkillRelayData(units[i].unitBaseInfo.nUnitId));
        }


        return info;
    }


    public static SkillRelayDataInfos CreateTargetPacket(int unitId)
    {
        var info = new SkillRelayDataInfos();

        info.datatype = (int)SKILL_RELAY_DATA_TYPE.UNITIDS;
        info.unit_count_ = 1;
        info.SkillRelayData_list_ = new List<SkillRelayData>();

        info.SkillRelayData_list_.Add(CreateSkillRelayData(unitId));

        return info;
    }


    /// <summary>
    /// The key is the enum member's name as text, so readers match on that string rather than the
    /// numeric value.
    /// </summary>
    public static SkillRelayData CreateSkillRelayData(int unitId)
    {
        return new SkillRelayData()
        {
            skey = SKILL_STATE_DATA_TYPE.UNITIDS.ToString(),
            sdata = unitId.ToString(),
        };
    }


    /// <summary>
    /// Each target adds two entries, UNITIDS then GUNID, but unit_count_ counts targets: 3 targets
    /// give unit_count_ 3 and 6 entries. Only unit and gun IDs are written, and the player, skill
    /// and damage fields of SkillTarget are not sent.
    /// </summary>
    public static SkillRelayDataInfos CreateTargetPacket(SkillTarget[] targets)
    {
        if (targets == null)
        {
            return null;
        }

        var info = new SkillRelayDataInfos();

        info.datatype = (int)SKILL_RELAY_DATA_TYPE.PACKET_UNITIDS;
        info.unit_count_ = targets.Length;
        info.SkillRelayData_list_ = new List<SkillRelayData>();

        for (int i = 0; i < targets.Length; ++i)
        {
            var data = new SkillRelayData();
            data.skey = SKILL_STATE_DATA_TYPE.UNITIDS.ToString();
            data.sdata = targets[i].unit_id_.ToString();
            info.SkillRelayData_list_.Add(data);

            data = new SkillRelayData();
            data.skey = SKILL_STATE_DATA_TYPE.GUNID.ToString();
            data.sdata = targets[i].gun_id_.ToString();
            info.SkillRelayData_list_.Add(data);
        }

        return info;

    }


    public static SkillRelayDataInfos CreateTargetPacket(int UnitId, int gunId)
    {
        var info = new SkillRelayDataInfos();

        info.datatype = (int)SKILL_RELAY_DATA_TYPE.PACKET_UNITIDS;
        // Here the count is 2, the number of entries, whereas the array overload gives 1 for the
        // same single pair.
        info.unit_count_ = 2;
        info.SkillRelayData_list_ = new List<SkillRelayData>();

        var data = new SkillRelayData();
        data.skey = SKILL_STATE_DATA_TYPE.UNITIDS.ToString();
        data.sdata = UnitId.ToString();
        info.SkillRelayData_list_.Add(data);

        data = new SkillRelayData();
        data.skey = SKILL_STATE_DATA_TYPE.GUNID.ToString();
        data.sdata = gunId.ToString();
        info.SkillRelayData_list_.Add(data);

        return info;
    }

    /// <summary>
    /// NONE type, count 0 and an empty but non-null list.
    /// </summary>
    public static SkillRelayDataInfos CreateEmptyPacket()
    {
        return new SkillRelayDataInfos()
        {
            datatype = (int)SKILL_RELAY_DATA_TYPE.NONE,
            unit_count_ = 0,
            SkillRelayData_list_ = new List<SkillRelayData>(),
        };
    }



    public static SkillRelayDataInfos CreateEventPacket(string eventName)
    {
        var info = new SkillRelayDataInfos();
        info.datatype = (int)SKILL_RELAY_DATA_TYPE.EVENT;
        info.unit_count_ = 1;
        info.SkillRelayData_list_ = new List<SkillRelayData>();
        
        var data = new SkillRelayData();

                // The event name travels in the data field; the key is left empty.
                data.skey = string.Empty;
        data.sdata = eventName;
        info.SkillRelayData_list_.Add(data);

        return info;

    }



}
