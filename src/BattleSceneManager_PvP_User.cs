/*
 * Player-versus-player user battle, set up by adding a child NetController_PVP_User owned by this
 * manager after base initialisation.
 */
using UnityEngine;

public class BattleSceneManager_PvP_User : BattleSceneManager_PvP_Base
{
    public override void Init(object sendData)
    {
        base.Init(sendData);

        GameObject _child = new GameObject(typeof(NetController_PVP_User).Name);
        this.netController = _child.AddComponent<NetController_PVP_User>();
        this.netController.transform.parent = transform;
        this.netController.OwnerManager = this;
    }
}
