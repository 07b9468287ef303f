/*
 * Counts active status effects on one side, friendly or enemy relative to the owner unit's team,
 * and sets the owner skill's EnableCustomCheck while that count is above zero. OnEnable resolves
 * the SkillBehaviour, the skill and the owner player, then registers handlers for status-effect
 * enable and disable events, which only OnDestroy erases. Each event is filtered by _CheckSE
 * before the count changes, and the skill's usage is refreshed after every event. Fire sends a
 * custom trigger with the firing player and group ID to every unit on the chosen side.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton;

public class FireSEGroupId : SkillFireActionBase
{
    public int fireSEGroupID = 999;
    /// <summary>
    /// Chooses the side: FRIENDLY matches units on the owner's team, and ENEMY matches all other
    /// units.
    /// </summary>
    public MAFIA.BATTLE_TEAM team = MAFIA.BATTLE_TEAM.ENEMY;

    /// <summary>
    /// Set in OnEnable and cleared in OnDisable. Only those two methods read it.
    /// </summary>
    private bool _registerFn = false;

    /// <summary>
    /// Not clamped. _UpdateIcon treats zero or less as inactive.
    /// </summary>
    private int seRegCount = 0;
    private SkillBehaviour _OwnerSkillBehaviour;
    private MAFIA.Player _OwnerPlayer;

    /// <summary>
    /// Guard so the handlers are added only once and erased only if they were added.
    /// </summary>
    private bool _addCallback = false;

    public void OnEnable()
    {
        if (_OwnerSkillBehaviour == null)
        {
            _OwnerSkillBehaviour = GetComponent<SkillBehaviour>();
        }

        if (_OwnerSkillBehaviour != null)
        {
            if (_OwnerSkill == null)
            {
                _OwnerSkill = _OwnerSkillBehaviour.OwnerSkill;
                // Starts off. _UpdateIcon turns it on once the count is positive.
                _OwnerSkill.EnableCustomCheck = false;
            }

            if (_OwnerPlayer == null)
            {
                //스킬 시작 시 타겟 이펙트에 넣어주는 SE를 SEHooder를 추가함(배틀서버에서에 Player OR SEHolder에 추가시 모든 이펙트가 빛나는 버그때문)
                _OwnerPlayer = _OwnerSkillBehaviour.OwnerUnit.OwnerPlayer;
            }
        }

        if (_registerFn == false && _OwnerPlayer != null)
        {
            _registerFn = true;
        }

        _AddCallback();
    }

    public void OnDestroy()
    {
        _DisableCallback();
    }
    
    public void OnDisable()
    {
        if (_OwnerPlayer != null && _registerFn == true)
        {
            _registerFn = false;
        }
    }

    private void _AddCallback()
    {
        // If the scene manager is not ready yet, nothing is registered, and a later OnEnable tries
        // again.
        if (_addCallback == false && Singleton<GameManager>.Instance.battleSceneManagerHolder != null && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null)
        {
            Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.eventCallbackHandler.AddEvent(MAFIA.BATTLE_EVENT.STATUSEFFECT_ENABLE_EVENT, _Increase);
            Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.eventCallbackHandler.AddEvent(MAFIA.BATTLE_EVENT.STATUSEFFECT_DISABLE_EVENT, _Decrease);
            _addCallback = true;
        }
    }

    private void _DisableCallback()
    {
        // OnDisable does not call this, so events are still counted while the component is
        // disabled.
        if (_addCallback == true && Singleton<GameManager>.Instance.battleSceneManagerHolder != null && Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null)
        {
            Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.eventCallbackHandler.EraseEvent(MAFIA.BATTLE_EVENT.STATUSEFFECT_ENABLE_EVENT, _Increase);
            Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.eventCallbackHandler.EraseEvent(MAFIA.BATTLE_EVENT.STATUSEFFECT_DISABLE_EVENT, _Decrease);
            _addCallback = false;
        }
    }

    //SE가 특정 대상에게 들어온 경우 SE를 넣어준 플레이어의 팀을 기준으로 FRIENDLY(우군), ENEMY(적)으로 체크
    //들어온 SE가 자신을 포함해 우군팀에 편입되었는지, 자신이 아닌 적군팀에 편입되었는지(뎀딜버프,뎀감버프 SE가 들어왔는지)를 체크하기 위해 아래의 코드가 별도로 존재
    private bool _CheckSE(mfStatusEffectBase SE)
    {
        //SE가 우군 적군 여부 체크
        bool enableSE = false;
        bool isSkillSE = false;

        // A null effect or a missing owner makes the effect count for neither side.
        if (SE != null && SE.OwnerSEHolder.OwnerPlayer != null && _OwnerSkillBehaviour != null && _OwnerSkillBehaviour.OwnerUnit != null)
        {
            // True when the player holding the effect is on the owner unit's team.
            enableSE = SE.OwnerSEHolder.OwnerPlayer.playerInfo.playerData.teamNum == _OwnerSkillBehaviour.OwnerUnit.OwnerPlayer.playerInfo.playerData.teamNum;
        }
        else
        {
            return false;
        }

         //피아식별. GG : 우군SEIcon. RR : 적군SEIcon (FRIENDLY : 우군. ENEMY : 적군)
        if (team == MAFIA.BATTLE_TEAM.FRIENDLY)
        {
            //우군일 경우
            if (enableSE)
            {
                //우군에게 SE가 부여된 경우(SE가 우군에 해당됨)
                isSkillSE = true;
            }
        }
        else
        {
            //적군일 경우
            if (enableSE == false)
            {
                //적군에게 SE가 부여된 경우(SE가 적군에 해당됨)
                isSkillSE = true;
            }
        }

        // e.g. with team ENEMY, an effect on a unit of another team gives enableSE false and so
        // returns true.
        return isSkillSE;
    }


    private void _Increase(object value)
    {
        mfStatusEffectBase SE = value as mfStatusEffectBase;

        if (_CheckSE(SE) == true)
        {
            // The counter changes only for effects that match, but the icon is refreshed on every
            // event.
            ++seRegCount;
        }
        
        _UpdateIcon();
    }

    private void _Decrease(object value)
    {
        mfStatusEffectBase SE = value as mfStatusEffectBase;

        if (_CheckSE(SE) == true)
        {
            --seRegCount;
        }

        _UpdateIcon();
    }

    private void _UpdateIcon()
    {
        if (_OwnerSkill == null)
        {
            return;
        }

        if (seRegCount > 0)
        {
            // Kept in step with seRegCount: on while it is positive, off at zero or less.
            _OwnerSkill.EnableCustomCheck = true;
        }
        else
        {
            _OwnerSkill.EnableCustomCheck = false;
        }

        //스킬 사용 가능 체크에도 로직이 있지만 사용 가능 체크에는 배틀 인풋에 대한 로직이 포함 되어 있어서..
        _OwnerSkill.UpdateSkillUsage();
    }

    public override void Fire()
    {
        List<Unit> RRTeamUnitList = Singleton<BattlePlayerManager>.Instance.GetUnitAll(true);
        BATTLE_EVENT_TYPE_UNIT_SE_CUSTOM_TRIGGER_INFO SEInfo = new BATTLE_EVENT_TYPE_UNIT_SE_CUSTOM_TRIGGER_INFO();
        // Needs _OwnerPlayer, which OnEnable sets.
        SEInfo.firePlayerID = _OwnerPlayer.playerInfo.playerData.player_id;
        SEInfo.fireSEGroupID = fireSEGroupID;

        for (int i = 0; i < RRTeamUnitList.Count; i++)
        {
            // Team checks here use the skill holder's player, while _CheckSE uses the owner unit's
            // player. The same SEInfo instance goes to every matching unit.
            if( team == MAFIA.BATTLE_TEAM.FRIENDLY && RRTeamUnitList[i].OwnerPlayer.playerInfo.playerData.teamNum == _OwnerSkill.OwnerSkillHolder.OwnerPlayer.playerInfo.playerData.teamNum )
            {
                //우군인 경우
                RRTeamUnitList[i].eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.UNIT_SE_CUSTOM_TRIGGER, SEInfo);
            }
            else if( team == MAFIA.BATTLE_TEAM.ENEMY && RRTeamUnitList[i].OwnerPlayer.playerInfo.playerData.teamNum != _OwnerSkill.OwnerSkillHolder.OwnerPlayer.playerInfo.playerData.teamNum )
            {
                //적군인 경우
                RRTeamUnitList[i].eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.UNIT_SE_CUSTOM_TRIGGER, SEInfo);
            }
        }
    }

}
