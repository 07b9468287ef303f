/*
 * Sets up the local-test PVE battle: after base initialisation it keeps sendData as its battle
 * info and builds a child network controller that reports back to this manager.
 */
using UnityEngine;

public class BattleSceneManager_PVE_LocalTest : BattleSceneManager_PVE_Base
{
    public PVE_LocalTest_BattleInfo battleInfo;

    public override void Init(object sendData)
    {
        base.Init(sendData);

        battleInfo = sendData as PVE_LocalTest_BattleInfo;

        GameObject _child = new GameObject(typeof(NetController_PVE_LocalTest).Name);
        this.netController = _child.AddComponent<NetController_PVE_LocalTest>();
        this.netController.transform.parent = transform;
        this.netController.OwnerManager = this;
    }
}
