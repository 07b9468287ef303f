/*
 * MonoBehaviour base that links a PlayMaker FSM to its state data. Init writes this GameObject
 * into the FSM variable named by StateControllerString, initializes the command manager with the
 * FSM, then initializes the sub commander. GetState reads stateData, which subclasses replace
 * during Init.
 */
using System;
using UnityEngine;

[Serializable]
public class StateCommanderBase : MonoBehaviour
{
    public CommandManager commandManager;
    public PlayMakerFSM mainState;
    public StateCommanderBase subCommander;

    public StateDataBase stateData = new StateDataBase();

    public StateCommanderBase main
    {
        get
        {
            return this;
        }
    }
    public StateCommanderBase sub
    {
        get
        {
            return subCommander;
        }
    }

    public static string StateControllerString = "StateData";

    public virtual void Init()
    {
        if (mainState != null)
        {
            mainState.FsmVariables.GetFsmGameObject(StateControllerString).Value = this.gameObject;
            // Runs only when mainState is set, and commandManager must then be assigned.
            commandManager.Init(mainState);
        }

        if (sub != null)
        {
            subCommander.Init();
        }
    }

    public STATE_BASE GetState()
    {
        return stateData.state;
    }
}
