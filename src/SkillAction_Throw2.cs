/*
 * Throws a pooled explosive object at each target unit in the skill's packet data. OnStartState
 * reads the packet data, finds the hand transform among the owner's effect positions, starts the
 * custom animation, and then acts by end type. Under ANIMATION_END_CALLBACK the animator's action
 * callback fires and its end callback finishes the state. TIME fires at once and ends after
 * endTtime seconds, and NONE fires and ends at once. _End unhooks the animator callbacks before
 * handing control on through EndState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillAction_Throw2 : SkillActionBase
{
    [HideInInspector]
    public Thrower thrower;
    public ExplosionThowableObj throwableObj;
    public MafiaAnimationType animationType;
    public float endTtime;
    public MAFIA.SKILL_END_TYPE endType = MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK;

    public BATTLE_EFFECT_TARGET_TYPE effectTargetType;
    public BATTLE_EFFECT_POSITION_TYPE effectPositionType;

    /// <summary>
    /// Looked up only while still null, so a value found on one start is reused on later starts. It
    /// stays null when the target object has no position of that type.
    /// </summary>
    private Transform handTransform;

    private void _InitEndCondition()
    {
        if (endType == MAFIA.SKILL_END_TYPE.TIME)
        {
            StartCoroutine(CheckTime());
        }
    }

    private IEnumerator CheckTime()
    {
        yield return new WaitForSeconds (endTtime);
        _End();
    }

    public override void OnStartState()
    {
        _SetPaketData();
        // With no targets the skill is cancelled and nothing more runs.
        if (packetData.targets.Count <= 0)
        {
            CancleSkill();
            return;
        }
        _InitEndCondition();

        if (handTransform == null)
        {
            // effectTargetType picks the battle object, relative to the owner, whose effect
            // positions are searched. Only the first position of effectPositionType is used.
            BattleObject targetObj = BattleObject.GetBattleObject(OwnerBehaviour.OwnerObj, effectTargetType);
            List<Transform> effectPos = targetObj.effectManager.GetPos(effectPositionType);

            if (effectPos.Count > 0)
            {
                handTransform = effectPos[0];
            }
        }
        
        bool animating = _StartAnimation();

        // Under ANIMATION_END_CALLBACK firing and ending wait for the animator's callbacks, unless
        // no animation plays; every other end type fires here right away.
        if (endType != MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK || !animating)
        {
            _Fire();
        }

        // NONE ends right after firing. ANIMATION_END_CALLBACK without an animation also ends
        // here, because no end callback was hooked. TIME leaves ending to the CheckTime coroutine.
        if (endType == MAFIA.SKILL_END_TYPE.NONE || (endType == MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK && !animating))
        {
            _End();
        }
    }

    private bool _StartAnimation()
    {
        if (OwnerBehaviour.mafiaAnimator != null && animationType != MafiaAnimationType.NONE)
        {
            OwnerBehaviour.mafiaAnimator.SetCustomAnimationNum(animationType);

            // Callbacks are hooked only for this end type. Every other type depends on the direct
            // _Fire call in OnStartState.
            if (endType == MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK)
            {
                OwnerBehaviour.mafiaAnimator.actionAnimationCallback += _Fire;
                OwnerBehaviour.mafiaAnimator.endCustomAnimationCallback += _End;
            }

            return true;
        }

        return false;
    }

    private void _EndAnimation()
    {
        if (OwnerBehaviour.mafiaAnimator != null)
        {
            // Removing a delegate that was never added does nothing, so this is harmless for end
            // types that never hooked _Fire.
            OwnerBehaviour.mafiaAnimator.actionAnimationCallback -= _Fire;
            if (endType == MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK)
            {
                OwnerBehaviour.mafiaAnimator.endCustomAnimationCallback -= _End;
            }
        }
    }

    private void _Fire()
    {
        for (int i = 0; i < packetData.targets.Count; ++i)
        {
            // A target whose unit cannot be found gets no throwable, and the loop moves on.
            int id = System.Convert.ToInt32(packetData.targets[i].unitId);
            Unit targetUnit = BattlePlayerManager.Instance.GetUnit(id);

            //Spawn Throwable
            if (targetUnit != null)
            {
                mfObjectPoolElement poolElement = mfObjectPoolManager.Instance.Spawn(throwableObj.gameObject);

                if (poolElement != null)
                {
                    poolElement.Despawn(5);
                    ExplosionThowableObj spawnedObj = poolElement.GetComponent<ExplosionThowableObj>();

                    // CloneData builds new target and variable collections for the spawned object,
                    // so later changes to this state's data do not reach objects already thrown.
                    spawnedObj.packetData.CloneData(ref packetData);
                    PluginUtil.InitLocalTransform(spawnedObj.transform);

                    spawnedObj.followTarget = targetUnit.transform;
                    spawnedObj.explosionLayerMaskNum = targetUnit.gameObject.layer;
                    spawnedObj.follow = true;
                    // The one thrower is pointed at each new object just before Throw, so with
                    // several targets it throws once per target, in list order.
                    thrower.hand = handTransform;
                    thrower.throwableObj = spawnedObj;
                    thrower.Throw();
                }
            }
        }
    }

    private void _End()
    {
        _EndAnimation();
        EndState(null);
    }

}
