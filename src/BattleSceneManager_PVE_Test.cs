/// <summary>
/// Test PVE battle manager whose Init adds, after base setup, a child NetController_PVE_Test that
/// receives this manager as its owner.
/// </summary>
public class BattleSceneManager_PVE_Test : BattleSceneManager_PVE_Base
{
    public override void Init(object sendData)
    {
        base.Init(sendData);

        UnityEngine.GameObject _child = new UnityEngine.GameObject(typeof(NetController_PVE_Test).Name);
        this.netController = _child.AddComponent<NetController_PVE_Test>();
        this.netController.transform.parent = transform;
        this.netController.OwnerManager = this;
    }
}
