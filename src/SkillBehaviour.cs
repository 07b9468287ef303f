/*
 * Runs a skill as a chain of state components found among this object's children. Awake numbers
 * each child SkillStateBase by its order, registers it in skillState and deactivates it.
 * StartBehaviour resets, resolves the owning unit, object and animator, then starts startState,
 * and Next ends one state and starts another. Callers learn the outcome through endReqCallback
 * (true on cancel, false on normal end or immediate cooldown) and endCompleteCallback; each is
 * cleared after being called. States send packets through here, and packetPlayer pairs received
 * data with the states waiting for it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkillBehaviour : MonoBehaviour
{
	public SkillFireActionBase skillFireAction = null;
    public mfSkillBase OwnerSkill = null;
    public mfSkillHolder OwnerHolder = null;
    public SkillStateBase startState = null;
    private SkillStateBase nowState = null;
    public BattleObject OwnerObj = null;            //Owner Battle object
    public Unit OwnerUnit = null;
    public MafiaBaseAnimator mafiaAnimator = null;      //Owner animator

    public MAFIA.SKILL_CONTROLLER_TYPE controllerType = MAFIA.SKILL_CONTROLLER_TYPE.NONE;

    public Action<bool> endReqCallback = null;
    public Action endCompleteCallback = null;

    /// <summary>
    /// When this or forceCoolTimeRun is set, StartBehaviour reports a normal end request right
    /// after starting the first state.
    /// </summary>
    public bool immediatelyCool = false;
    public bool forceCoolTimeRun =false;
    public ObscuredFloat endValue = 0f;

    public Dictionary<int, SkillStateBase> skillState = new Dictionary<int, SkillStateBase>();
    public SkillBehaviourPacketPlayer packetPlayer = new SkillBehaviourPacketPlayer();

    /// <summary>
    /// While set, CancleBehaviour returns at once and the states keep running.
    /// </summary>
    private ObscuredBool _CancleLock = false;


	public void LockCancle(){ _CancleLock = true; }
	public void ReleaseCancle(){ _CancleLock = false; }
	
    public void Awake()
    {
        _AddChild();
        _Reset();
    }

    private void _AddChild()
    {
        // Passing true includes inactive children, so states disabled by _Reset are still found. A
        // state's index in this array becomes its stepNum.
        SkillStateBase[] tempState = this.gameObject.GetComponentsInChildren<SkillStateBase>(true);
        skillState.Clear();

        for (int i = 0; i < tempState.Length; i++)
        {
            tempState[i].stepNum = i;
            tempState[i].OwnerBehaviour = this;
            skillState.Add(i, tempState[i]);
        }
    }

    private void _Reset()
    {
        endValue = 0f;
        packetPlayer.ResetData();
        nowState = null;
        forceCoolTimeRun = false;
        foreach (var t in skillState)
        {
            t.Value.gameObject.SetActive(false);
        }
    }

    public void SetOwnerObj()
    {
        if (OwnerHolder != null)
        {
            if (OwnerHolder.SEHolder.OwnerBattleObject.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GUN)
            {
                GunBase gun = OwnerHolder.SEHolder.OwnerBattleObject as GunBase;
                // For a gun, the unit is the gun's Owner, while OwnerObj remains the gun itself.
                OwnerUnit = gun.Owner;
            }
            else
            {
                OwnerUnit = OwnerHolder.SEHolder.OwnerBattleObject as Unit;
            }

            OwnerObj = OwnerHolder.SEHolder.OwnerBattleObject;

            mafiaAnimator = OwnerUnit.GetComponentInChildren<MafiaBaseAnimator>();
        }
    }

    /// <summary>
    /// A state whose stepNum is not registered is ignored completely. A null next only ends the
    /// current state and leaves nowState unchanged.
    /// </summary>
    public void Next(SkillStateBase state, SkillStateBase next)
    {
        if (!skillState.ContainsKey(state.stepNum))
        {
            return;
        }

        state.OnEndState();
        state.gameObject.SetActive(false);

        if (next == null)
        {
            return;
        }

        if (!skillState.ContainsKey(next.stepNum))
        {
            return;
        }

        next.gameObject.SetActive(true);
        next.OnStartState();
        nowState = next;
    }

    public void StartBehaviour()
    {
        _Reset();

        SetOwnerObj();

        //start state setting
        if (skillState.Count > 0)
        {
            startState.gameObject.SetActive(true);
            startState.OnStartState();
            nowState = startState;
        }

        CallBackimmediatelyCool();
    }

    public void FireCustomAction()
    {
        // Only SkillFireActionBase components on this same object are fired, not those on its
        // children.
        SkillFireActionBase[] action = this.GetComponents<SkillFireActionBase>();

        for (int i = 0; i < action.Length; i++)
        {
            action[i].Fire();
        }
    }

    public void CallBackimmediatelyCool()
    {
        if (immediatelyCool || forceCoolTimeRun)
        {
            if (endReqCallback != null)
            {
                endReqCallback(false);
                endReqCallback = null;
            }
        }
    }

    public void CancleBehaviour()
    {
        if ((bool)_CancleLock)
        {
            return;
        }

        // Every registered state, active or not, gets OnCancle before the reset deactivates them
        // all.
        foreach (var state in skillState )
        {
            state.Value.OnCancle();
        }
        _Reset();

        if (endReqCallback != null)
        {
            endReqCallback(true);
            endReqCallback = null;
        }

        if (endCompleteCallback != null)
        {
            endCompleteCallback();
            endCompleteCallback = null;
        }
    }

    /// <summary>
    /// Unlike cancelling, this leaves the states as they are and reports false.
    /// </summary>
    public void EndBehaviour()
    {
        if (endReqCallback != null)
        {
            endReqCallback(false);
            endReqCallback = null;
        }

        if (endCompleteCallback != null)
        {
            endCompleteCallback();
            endCompleteCallback = null;
        }
    }

    /// <summary>
    /// Pairs the state and data through the local queue without going to the server.
    /// </summary>
    public void TestSendPacket(SkillStateBase state, MafiaPacket.SkillRelayDataInfos data)
    {
        SetReadyState(state);
        RecvPacket(data);
    }

    public void SendPacket(SkillStateBase state, MafiaPacket.SkillRelayDataInfos data)
    {
        // The state is queued before sending, so data arriving for it can be paired.
        packetPlayer.AddRcvState (state);

        var unit = OwnerUnit;
        int gunId = 0;
        // gunId stays 0 unless the owner object is a gun.
        if (OwnerObj.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GUN)
        {
            var gun = OwnerObj as GunBase;
            gunId = (int)gun.gunInfo.ID;
        }
        BattleServerClient.Instance.sendPacketHandler.SendSkillRelayInfo(unit.player.playerInfo.playerData.player_id, unit.unitBaseInfo.nUnitId, gunId, (int)OwnerSkill.skillData.skillId, data, false);

        // When NeedSendNet holds for the shooter's player, the same data is also fed in locally
        // through the skill's behaviour.
        if (BattlePlayerManager.Instance.NeedSendNet(OwnerSkill.OwnerShooter.player))
        {
            OwnerSkill.skillBehaviour.RecvPacket(data);
        }
    }

    public void RecvPacket(MafiaPacket.SkillRelayDataInfos data)
    {
        packetPlayer.AddRcvData(data);
    }

    public void SetReadyState(SkillStateBase state)
    {
        packetPlayer.AddRcvState(state);
    }
}
