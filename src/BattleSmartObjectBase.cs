/*
 * Adds the component to BattleSmartObjectManager when RegistBattleSmartObjectBase is called and
 * erases it from the manager when the object is destroyed.
 */
using UnityEngine;

public class BattleSmartObjectBase : MonoBehaviour
{
    public BattleSmartObjectID IdSet = new BattleSmartObjectID();

    public void RegistBattleSmartObjectBase()
    {
        Singleton.Singleton<BattleSmartObjectManager>.Instance.Add(this);
    }

    void OnDestroy()
    {
        Singleton.Singleton<BattleSmartObjectManager>.Instance.Erase(this);
    }
}
