using UnityEngine;
using System.Collections.Generic;
using System;
using MafiaPacket;
using CodeStage.AntiCheat.ObscuredTypes;
using MAFIA;

/// <summary>
/// A charge band: its SE slot applies when moreThan &lt;= charge &lt; under.
/// </summary>
[Serializable]
public class SkillAction_SkillFireSubValueData
{
    public float moreThan;
    public float under;
    public SKILL_SE_SLOT_NUM SESlotNum;
}
/// <summary>
/// 스킬 특화 행동 : 충전상태에 따른 발사
/// </summary>
public class SkillAction_SkillFireSubValue : SkillStateBase
{
    #region Unity Editor Data

    /// <summary>
    /// 소환 슬롯.
    /// </summary>
    public SKILL_SPAWN_SLOT_NUM SpawnSlotNum;

    /// <summary>
    /// 데미지 슬롯.
    /// </summary>
    public SKILL_DAMAGE_SLOT_NUM DmgSlotNum;

    /// <summary>
    /// 다음 슬롯들
    /// </summary>
    public List<SkillAction_SkillFireSubValueData> nextSlots = new List<SkillAction_SkillFireSubValueData>();

    /// <summary>
    /// 타겟 검증 타입.
    /// (나 자신 = 1, 나 외의 적 전부 = 2, 나 외의 같은편 전부 = 3, 나 외의 모든 대상= 4 )
    /// </summary>
    public SKILL_TARGET_TYPE targetType = SKILL_TARGET_TYPE.SELECTED_TARGET;

    #endregion

    #region Member Variable

    /// <summary>
    /// 스폰 고유값.
    /// </summary>
    private int _SpawnId;

    /// <summary>
    /// 타격 고유값.
    /// </summary>
    private int _DamageId;

    /// <summary>
    /// SE 타격 고유값.
    /// </summary>
    private List<SkillFireData> _SEIds = new List<SkillFireData>();

    #endregion

    #region Member Function

    /// <summary>
    /// ID 들을 세팅.
    /// </summary>
    private void _SetIds()
    {
        _SetPaketData();

        _SEIds.Clear();

        _SpawnId = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(SpawnSlotNum);

        _DamageId = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(DmgSlotNum);

        // The charge ratio selects bands and also becomes each entry's damage ratio.
        float charge = OwnerBehaviour.OwnerSkill.chargeAction.GetRatio();
        bool isFirst = true;
        for (int i = 0; i < nextSlots.Count; i++)
        {
            int se = 0;
            // Bands are half-open; with 0.5 to 1.0, charge 0.5 matches but 1.0 does not.
            if (nextSlots[i].moreThan <= charge && nextSlots[i].under > charge)
            {
                se = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(nextSlots[i].SESlotNum);
            }

            // When damage exists, every band adds an entry, with SE 0 for bands that do not match
            // the charge.
            if (se > 0 || _DamageId > 0)
            {
                SkillFireData data = new SkillFireData();
                data.SEId = se;
                data.damageRatio = charge;
                // Only the first added entry carries the damage ID, so damage is counted once
                // however many bands are added.
                if (isFirst)
                {
                    data.damageId = _DamageId;
                    isFirst = false;
                }
                _SEIds.Add(data);
            }
        }
    }

    /// <summary>
    /// 스킬 상태 시작.
    /// </summary>
    public override void OnStartState()
    {
        _SetIds();

        // Manual and auto control both send the fire packet; other controller types send nothing
        // from here.
        switch (OwnerBehaviour.controllerType)
        {
            case SKILL_CONTROLLER_TYPE.MANUAL:
                {
                    //스킬 동작 패킷 보냄.
                    _SendPacket();
                }
                break;

            case SKILL_CONTROLLER_TYPE.AUTO:
                {
                    //스킬 동작 패킷 보냄.
                    _SendPacket();
                }
                break;
        }


        //시작 즉시 발사 되고 종료.
        if (nextState_success != null)
        {
            EndState();
        }
    }

    /// <summary>
    /// 스킬 패킷 전송.
    /// </summary>
    protected void _SendPacket()
    {
        Unit unit = BattleObject.GetUnit(OwnerBehaviour.OwnerObj);

        int weaponID = 0;
        if (OwnerBehaviour.OwnerObj.GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
        {
            //총이면 ID 세팅
            GunBase gun = BattleObject.GetGun(OwnerBehaviour.OwnerObj);
            if (gun != null)
            {
                weaponID = (int)gun.gunInfo.ID;
            }
        }

        SkillTargetInfos skillTarget = _GetTarget(targetType, _SEIds);

        skillTarget.unit_count_ = skillTarget.SkillTarget_list.Count;

        /////////////////////
        // 타격률
        float damageRatio = 1f;

        // A damage ratio from the packet variables overrides each target's percent, replacing the
        // charge-based ratio.
        if (packetData.variables.ContainsKey((ObscuredString)SkillBehaviourPacketPlayer.skillFireDamageRatio))
        {
            damageRatio = Convert.ToSingle((string)packetData.variables[(ObscuredString)SkillBehaviourPacketPlayer.skillFireDamageRatio]);

            for (int i = 0; i < skillTarget.SkillTarget_list.Count;i++)
            {
                skillTarget.SkillTarget_list[i].fDamage_Percent_ = damageRatio;
            }
        }

        //발사가 이루어 졌으면 서버에 대상, 스킬 고유값 전송.
        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendSkillFire(
            unit.player.playerInfo.playerData.player_id,
            unit.unitBaseInfo.nUnitId,
            weaponID,
            (int)OwnerBehaviour.OwnerSkill.skillData.skillId,
            _SpawnId,
            skillTarget
            );
    }
    #endregion
}
