/*
 * After the base explosion, and only when this client must send for the car's player and the
 * projectile hit, it builds up to three SkillFireData entries from the owning skill's slot IDs and
 * sends a skill-fire packet. _GetTargetInfo picks units by targetType, and _GetSkillTarget adds
 * one SkillTarget per stored entry for each unit. _SEIds is cleared and refilled on each sending
 * Explosion and is read by both helpers, so they must run after it is filled.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton;


public class FireChainStrayBulletSkill : FireChainStrayBullet
{
    public SkillBehaviour OwnerBehaviour;

    public MAFIA.SKILL_TARGET_TYPE targetType;
    public MAFIA.SKILL_SE_SLOT_NUM SESlotNum01;
    public MAFIA.SKILL_SE_SLOT_NUM SESlotNum02;
    public MAFIA.SKILL_SE_SLOT_NUM SESlotNum03;
    public MAFIA.SKILL_DAMAGE_SLOT_NUM damageSlotNum;

    /// <summary>
    /// The order of entries matters: the first entry is the only one that carries a damage ID.
    /// </summary>
    List<SkillFireData> _SEIds = new List<SkillFireData>();  

    /// <summary>
    /// Makes one record for each entry in _SEIds, so a unit with three entries gives three records.
    /// gun_id_ is always 0.
    /// </summary>
    private List<MafiaPacket.SkillTarget> _GetSkillTarget(Unit unit)
    {
        List<MafiaPacket.SkillTarget> skillTargetInfoList = new List<MafiaPacket.SkillTarget>();

        for (int i = 0; i < _SEIds.Count; ++i)
        {
            MafiaPacket.SkillTarget skillTargetInfo = new MafiaPacket.SkillTarget();
            skillTargetInfo.player_id_ = unit.player.playerInfo.playerData.player_id;
            skillTargetInfo.unit_id_ = unit.unitBaseInfo.nUnitId;
            skillTargetInfo.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;
            skillTargetInfo.gun_id_ = 0;
            skillTargetInfo.nDamageId_ = _SEIds[i].damageId;
            skillTargetInfo.fDamage_Percent_ = _SEIds[i].damageRatio;
            skillTargetInfo.nSeid_ = _SEIds[i].SEId;
            skillTargetInfoList.Add(skillTargetInfo);
        }

        return skillTargetInfoList;
    }

    private MafiaPacket.SkillTargetInfos _GetTargetInfo(Unit target)
    {
        MafiaPacket.SkillTargetInfos targetInfo = new MafiaPacket.SkillTargetInfos();
        targetInfo.SkillTarget_list = new List<MafiaPacket.SkillTarget>();
        List<Unit> targetUnitList = new List<Unit>();

        // e.g. PLAYER adds the car and the main shooter, so unit_count_ is 2; with three entries
        // the list then holds 6 records. An unlisted type leaves unit_count_ unset and the list
        // empty.
        switch (targetType)
        {
            case MAFIA.SKILL_TARGET_TYPE.CAR:
                targetUnitList.Add(target.player.GetCar());
                targetInfo.unit_count_ = targetUnitList.Count;
                break;
            case MAFIA.SKILL_TARGET_TYPE.SHOOTER:

                targetUnitList.Add(target.player.GetMainShooter());
                targetInfo.unit_count_ = targetUnitList.Count;
                break;
            case MAFIA.SKILL_TARGET_TYPE.PLAYER:
                targetUnitList.Add(target.player.GetCar());
                targetUnitList.Add(target.player.GetMainShooter());
                targetInfo.unit_count_ = targetUnitList.Count;
                break;
            case MAFIA.SKILL_TARGET_TYPE.SELECTED_TARGET:
                targetUnitList.Add(target);
                targetInfo.unit_count_ = targetUnitList.Count;
                break;
            default:
                break;
        }

        for (int i = 0; i < targetUnitList.Count; ++i)
        {
            List<MafiaPacket.SkillTarget> skillTargetInfoList = _GetSkillTarget(targetUnitList[i]);

            targetInfo.SkillTarget_list.AddRange(skillTargetInfoList);
        }

        return targetInfo;
    }

    public override void Explosion(SkillProjectile projectile)
    {
        base.Explosion(projectile);

        // Clients that do not send for this player stop after the base explosion.
        if (Singleton<BattlePlayerManager>.Instance.NeedSendNet(_actorCar.player) == false)
        {
            return;
        }

        // A miss sends no packet.
        if (data.hitted == false)
        {
            return;
        }
        
        // Clearing stops entries from an earlier explosion from being sent again.
        _SEIds.Clear();

        int damageID = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(damageSlotNum);
        int SEID01 = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(SESlotNum01);
        
        //최초 1회 SE가 적을 대상으로 부여하기 전에 대미지가 적에게 들어가도록 데미지 스킬 정보를 첫 부분에 배치하기 위한 코드
        if (SEID01 > 0 || damageID > 0)
        {
            SkillFireData firstData = new SkillFireData();
            firstData.SEId = SEID01;
            firstData.damageId = damageID;
            _SEIds.Add(firstData);
        }

        // SEID01 is reused for slots 2 and 3. Their entries carry only an SE ID, with no damage
        // ID.
        SEID01 = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(SESlotNum02);

        if (SEID01 > 0)
        {
            SkillFireData firstData = new SkillFireData();
            firstData.SEId = SEID01;
            _SEIds.Add(firstData);
        }

        SEID01 = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(SESlotNum03);

        if (SEID01 > 0)
        {
            SkillFireData firstData = new SkillFireData();
            firstData.SEId = SEID01;
            _SEIds.Add(firstData);
        }

        // Sends the gun owner's player and unit, the gun ID, the skill ID and 0, with targets
        // built from _targetUnit using the entries collected above.
        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendSkillFire(_actorGun.Owner.player.playerInfo.playerData.player_id, _actorGun.Owner.unitBaseInfo.nUnitId, (int)_actorGun.gunInfo.ID, (int)OwnerBehaviour.OwnerSkill.skillData.skillId, 0, _GetTargetInfo(_targetUnit));
    }

}
