/*
 * Creates an object pool for each non-null prefab in preLoaderList when the component starts. Each
 * pool starts with eight instances and may grow.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleResourcePreLoader : MonoBehaviour
{
    public List<GameObject> preLoaderList;
    // Use this for initialization
    void Start()
    {
        _PreLoader();
    }

    void _PreLoader()
    {
        for (int i = 0; i < preLoaderList.Count; i++)
        {
            if (null != preLoaderList[i])
            {
                // A prefab that already has a pool is left as it is and gets no second pool.
                if (mfObjectPoolManager.Instance.IsAlreadyPool(preLoaderList[i]))
                    continue;

                ObjectPoolData poolData = new ObjectPoolData();
                poolData.initSize = 8;
                poolData.increasement = true;

                mfObjectPoolManager.Instance.CreatePool(preLoaderList[i], poolData);
            }
        }
    }
}
