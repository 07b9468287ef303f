/*
 * Pairs battle list types with extra UI objects. UpdateAdditive destroys the object created last
 * time and instantiates, under this transform, the first entry whose type matches.
 */
using UnityEngine;
using MAFIA;

[System.Serializable]
public class BattleListCellAdditiveData
{
    [SerializeField]
    public BattleListType type;
    [SerializeField]
    public GameObject additiveObject;
}

public class BattleListAdditive : MonoBehaviour
{
    public BattleListCellAdditiveData[] additiveObjects;

    GameObject _loadedObejct;
    public void UpdateAdditive(BattleListType battleType)
    {
        if(null != _loadedObejct)
        {
            DestroyImmediate(_loadedObejct);
        }

        for (int i = 0; i < additiveObjects.Length; i++)
        {
            if (additiveObjects[i].type == battleType)
            {
                // Only the first match is used. With no match nothing is created, and the previous
                // object stays destroyed.
                _loadedObejct = PluginUtil.Instantiate(additiveObjects[i].additiveObject, transform);
                break;
            }
        }
    }
}
