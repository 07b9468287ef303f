/*
 * PvP battle against AI, set up by adding a child NetController_PVP_AI owned by this manager after
 * base initialisation.
 */
using UnityEngine;

public class BattleSceneManager_PvP_AI : BattleSceneManager_PvP_Base
{
    public override void Init(object sendData)
    {
        base.Init(sendData);

        GameObject _child = new GameObject(typeof(NetController_PVP_AI).Name);
        this.netController = _child.AddComponent<NetController_PVP_AI>();
        this.netController.transform.parent = transform;
        this.netController.OwnerManager = this;
    }
}
