/*
 * Base for the panels driven by ChallengeUIController. The controller calls Init with the
 * challenge index. SetState mirrors the main FSM's active state into the panel's own FSM after
 * each event. OnComplete is called when the challenge reaches its reward step.
 */
using UnityEngine;

public abstract class ChallengeModeUIElement : MonoBehaviour
{
    public ChallengeUIController controller;
    public PlayMakerFSM fsm;
    protected uint _challengeIndex;

    public MasterData.WASObject_ChellengeInfo CurrentInfo
    { get { return LocalUserData.Instance.GetChallengeInfo(_challengeIndex); } }

    public abstract void Init(uint id);

    public virtual void SetState(string stateName)
    {
        // Panels without an FSM skip the state change.
        if (null != fsm)
        {
            fsm.SetState(stateName);
        }
    }

    public virtual void UpdateUI()
    {
    }

    public virtual void OnEnter()
    {
    }

    public virtual void OnLeave()
    {
    }

    public virtual void OnComplete()
    {
    }
}
