/*
 * Routes battle AI events in two directions. Callbacks are added to or erased from the battle
 * scene manager's event handler, when that manager exists. AI event types are sent by name into a
 * PlayMaker state machine, along with a flag telling it whether the enemy side raised the event.
 */
using UnityEngine;

public class SkillEventData
{
    public mfSkillBase ownerSkill;
    public MAFIA.EVENT_AI_TYPE eventType;
}
public class EventAIManager : MonoBehaviour
{
    public PlayMakerFSM fsm;
    
    System.Action<object> _callbackFn;
    
    public void AddCallback(MAFIA.BATTLE_EVENT eventType, System.Action<object> callback)
    {
        // When there is no battle scene manager holder or manager, the callback is silently not
        // registered.
        if (Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder != null &&
            Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null)
        {
            Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.eventCallbackHandler.AddEvent(eventType, callback);
        }
    }

    public void EraseCallback(MAFIA.BATTLE_EVENT eventType, System.Action<object> callback)
    {
        if (Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder != null &&
            Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null)
        {
            Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.eventCallbackHandler.EraseEvent(eventType, callback);
        }
    }

    public void Event(MAFIA.EVENT_AI_TYPE eventType,bool enemy)
    {
        if (fsm == null)
            return;

        // The object is switched off and back on before the flag and event are applied, so both
        // reach the FSM after it has been re-enabled.
        fsm.gameObject.SetActive(false);
        fsm.gameObject.SetActive(true);

        fsm.SetBoolValue("ai_event_enemy", enemy);
        // The event is sent under the enum member's name, so FSM event names must match
        // EVENT_AI_TYPE members exactly.
        fsm.SendEvent(eventType.ToString());
    }
}
