/*
 * Holds the data a skill state receives and pairs it with the states waiting for it.
 * SkillBehaviourPacketPlayer keeps two first-in first-out queues, one for received data and one
 * for states ready to consume it. Whenever either queue grows, PlayPcaket pops matching pairs in
 * order, unpacks the data into targets, variables or skill events, and then passes it to the
 * state. SkillTargetInfo resolves its battle object from the unit and gun ids as they are set, so
 * unitId must be set before gunId.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public struct SkillTargetInfo
{
    private BattleObject _BattleObject;
    private ObscuredInt _unitId;
    private ObscuredInt _gunId;

    /// <summary>
    /// Copies field by field. The battle object reference is shared, not duplicated.
    /// </summary>
    public static SkillTargetInfo Clone( SkillTargetInfo target)
    {
        SkillTargetInfo newData = new SkillTargetInfo();
        newData._BattleObject = target._BattleObject;
        newData._unitId = target._unitId;
        newData._gunId = target._gunId;
        return newData;
    }


    public BattleObject battleObject { get { return _BattleObject; } }

    public int unitId { 
        get
        {
            return (int)_unitId;
        }
        set
        {
            _unitId = value;
            // Setting unitId looks up the unit at once and replaces any gun chosen earlier.
            _BattleObject = BattlePlayerManager.Instance.GetUnit(_unitId);
        }
    }
    public int gunId {
        get
        {
            return (int)_gunId;
        }
        set
        {
            _gunId = value;
            // A gun is looked up only for a positive unit id. If the shooter or the gun is
            // missing, the unit stays as the battle object. Example: unitId 7 and then gunId 2
            // resolves to gun 2 of unit 7's shooter.
            if (_unitId > 0)
			{
                ShooterBase unit = BattleObject.GetShooterBase(_BattleObject);
                if(unit != null)
                {
                    GunBase gun = unit.gunManager.GetGun((int)_gunId);
                    if(gun != null)
                    {
                        _BattleObject = gun;
                    }
                }
            }
        }
    }
    
}

public class SkillBehaviourPacketPlayer
{
    public Queue<MafiaPacket.SkillRelayDataInfos> rcvData = new Queue<MafiaPacket.SkillRelayDataInfos>();
    public Queue<SkillStateBase> rcvStates = new Queue<SkillStateBase>();

    public List<SkillTargetInfo> targets = new List<SkillTargetInfo>();
    public Dictionary<ObscuredString, ObscuredString> variables = new Dictionary<ObscuredString, ObscuredString>();

    public static string skillFireDamageRatio = "skillFireDamageRatio";

    /// <summary>
    /// Builds new target and variable collections, so the copy can change without touching the
    /// source. The queues are left as they were.
    /// </summary>
    public void CloneData(ref SkillBehaviourPacketPlayer data)
    {
        targets = new List<SkillTargetInfo>();
        for (int i = 0; i < data.targets.Count; i++)
        {
            targets.Add(SkillTargetInfo.Clone(data.targets[i]));
        }

        variables = new Dictionary<ObscuredString, ObscuredString>();
        foreach (var t in data.variables)
        {
            variables.Add(t.Key, t.Value);
        }
    }

    

    public void AddRcvState(SkillStateBase readyState)
    {
        rcvStates.Enqueue(readyState);
        PlayPcaket();
    }

    public void AddRcvData(MafiaPacket.SkillRelayDataInfos rcvInfo)
    {
        rcvData.Enqueue(rcvInfo);
        PlayPcaket();
    }

    public void PlayPcaket()
    {
        // Pairs are used in arrival order: the oldest waiting state gets the oldest unused data.
        // Anything unmatched waits for its partner.
        while (rcvData.Count > 0 && rcvStates.Count > 0)
        {
            var state = rcvStates.Peek();
            var data = rcvData.Peek();
            if (rcvStates != null && data != null)
            {
                rcvStates.Dequeue();
                rcvData.Dequeue();

                // Unpacking comes first, so targets and variables are already updated when the
                // state's RecvPacket runs.
                _UnPackPacketData(data, state.OwnerBehaviour);

                state.RecvPacket(data);
            }
        }
    }

    private void _UnPackPacketData(MafiaPacket.SkillRelayDataInfos data, SkillBehaviour ownerBehaviour)
    {
        switch ((MAFIA.SKILL_STATE_DATA_TYPE)data.datatype)
        {
            case MAFIA.SKILL_STATE_DATA_TYPE.GUNID:
                {
                    // Targets are replaced, not added to. A GUNID packet whose list does not hold
                    // exactly two entries, unit then gun, leaves the target list empty.
                    targets.Clear();

                    if (data.SkillRelayData_list_.Count == 2)
                    {
                        SkillTargetInfo skillTarget = new SkillTargetInfo();
                        skillTarget.unitId = Convert.ToInt32(data.SkillRelayData_list_[0].sdata);
                        skillTarget.gunId = Convert.ToInt32(data.SkillRelayData_list_[1].sdata);

                        targets.Add(skillTarget);
                    }
                }
                break;
            case MAFIA.SKILL_STATE_DATA_TYPE.UNITIDS:
                {
                    targets.Clear();
                    // The first unit_count_ entries are read as unit ids, each with gun 0.
                    for (int i = 0; i < data.unit_count_; ++i)
                    {
                        SkillTargetInfo skillTarget = new SkillTargetInfo();
                        skillTarget.unitId = Convert.ToInt32(data.SkillRelayData_list_[i].sdata);
                        skillTarget.gunId = 0;

                        targets.Add(skillTarget);
                    }
                }
                break;
            case MAFIA.SKILL_STATE_DATA_TYPE.VARIABLES:
                {
                    // Variables build up across packets. A repeated key keeps its newest value.
                    for (int i = 0; i < data.unit_count_; ++i)
                    {
                        AddVariable(data.SkillRelayData_list_[i].skey, data.SkillRelayData_list_[i].sdata);
                    }
                }
                break;
            case MAFIA.SKILL_STATE_DATA_TYPE.EVENT:
                {
                    if (ownerBehaviour != null && ownerBehaviour.OwnerSkill != null)
                    {
                        SkillEventData eventData = new SkillEventData();
                        eventData.ownerSkill = ownerBehaviour.OwnerSkill;

                        for (int i = 0; i < data.unit_count_; ++i)
                        {
                            // The name is parsed ignoring case, and a name not in EVENT_AI_TYPE
                            // makes Enum.Parse throw. One SKILL_EVENT is raised per entry, reusing
                            // the same eventData object.
                            eventData.eventType = (MAFIA.EVENT_AI_TYPE)Enum.Parse(typeof(MAFIA.EVENT_AI_TYPE), data.SkillRelayData_list_[i].sdata, true);
                            GameManager.Instance.battleSceneManagerHolder.GetManager.eventCallbackHandler.CallEvent(MAFIA.BATTLE_EVENT.SKILL_EVENT, eventData);
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    public void AddVariable(string key, string data)
	{
		if(!variables.ContainsKey(key))
		{
			variables.Add(key, data);
		}
		else
		{
			variables[key] = data;
		}
	}

    /// <summary>
    /// Drops any pending states and data, so a pairing that is half complete is lost.
    /// </summary>
    public void ResetData()
    {
        rcvData.Clear();
        rcvStates.Clear();
        targets.Clear();
        variables.Clear();
    }
}
