using System;
using System.Collections.Generic;
using UnityEngine;
using MafiaPacket;
using CodeStage.AntiCheat.ObscuredTypes;
using MAFIA;

/// <summary>
/// 스킬 특화 행동 : 스킬 발사
/// </summary>
public class SkillAction_SkillFireMe : SkillStateBase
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
    /// 대미지 이펙트 슬롯 1.
    /// </summary>
    public SKILL_SE_SLOT_NUM SESlotNum01;

    /// <summary>
    /// 대미지 이펙트 슬롯 2.
    /// </summary>
    public SKILL_SE_SLOT_NUM SESlotNum02;

    /// <summary>
    /// 대미지 이펙트 슬롯 3.
    /// </summary>
    public SKILL_SE_SLOT_NUM SESlotNum03;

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
        // Unlike the other fire actions, packet data is not loaded here; OnStartState calls
        // _SetPaketData before this.
        _SEIds.Clear();

        _SpawnId = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(SpawnSlotNum);

        _DamageId = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(DmgSlotNum);

        int se = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(SESlotNum01);

        // The first entry carries the damage ID, so it is added even without a first SE when
        // damage exists.
        if (se > 0 || _DamageId > 0)
        {
            SkillFireData data = new SkillFireData();
            data.SEId = se;
            data.damageId = _DamageId;
            data.damageRatio = OwnerBehaviour.OwnerSkill.chargeAction.GetRatio();
            _SEIds.Add(data);
        }

        se = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(SESlotNum02);

        if (se > 0)
        {
            SkillFireData data = new SkillFireData();
            data.SEId = se;
            data.damageRatio = OwnerBehaviour.OwnerSkill.chargeAction.GetRatio();
            _SEIds.Add(data);
        }

        se = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(SESlotNum03);

        if (se > 0)
        {
            SkillFireData data = new SkillFireData();
            data.SEId = se;
            data.damageRatio = OwnerBehaviour.OwnerSkill.chargeAction.GetRatio();
            _SEIds.Add(data);
        }
    }

    /// <summary>
    /// 스킬 상태 시작.
    /// </summary>
    public override void OnStartState()
    {
        _SetPaketData();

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
        Unit unit = null;

        int weaponID = 0;
        // A gun owner gives both the weapon ID and its unit; any other owner is used as the unit
        // itself.
        if (OwnerBehaviour.OwnerObj.GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
        {
            //총이면 ID 세팅
            GunBase gun = OwnerBehaviour.OwnerObj as GunBase;
            if (gun != null)
            {
                weaponID = (int)gun.gunInfo.ID;
            }
            unit = BattleObject.GetUnit(OwnerBehaviour.OwnerObj);
        }
        else
        {
            // If the owner is neither a gun nor a unit, unit is null and the send below throws.
            unit = OwnerBehaviour.OwnerObj as Unit;
        }

        /////////////////////
        // 타격률
        float damageRatio = 1f;

        // A damage ratio from the packet variables replaces the fire data's ratio before the targets
        // are built, as SkillAction_SkillFire overrides each target's percent with it.
        if (packetData.variables.ContainsKey((ObscuredString)SkillBehaviourPacketPlayer.skillFireDamageRatio))
        {
            damageRatio = Convert.ToSingle((string)packetData.variables[(ObscuredString)SkillBehaviourPacketPlayer.skillFireDamageRatio]);

            for (int i = 0; i < _SEIds.Count; i++)
            {
                _SEIds[i].damageRatio = damageRatio;
            }
        }

        SkillTargetInfos skillTarget = _GetTarget(targetType, _SEIds);

        // The count field is filled from the list length so the server gets a matching count.
        skillTarget.unit_count_ = skillTarget.SkillTarget_list.Count;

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
