/*
 * Singleton that keeps one mfObjectPool per prefab, keyed by the prefab object, each on its own
 * child GameObject named after the prefab. Spawn creates a pool on demand and takes an element
 * from it. ClearPool and ClearAll empty, deactivate and destroy pools, and the manager clears
 * everything when it is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using Singleton;

public class mfObjectPoolManager : Singleton<mfObjectPoolManager>
{
    private Dictionary<GameObject, mfObjectPool> _pools = new Dictionary<GameObject, mfObjectPool>();

    override public void OnDestroy()
    {
        ClearAll();

        base.OnDestroy();
    }

    /// <summary>
    /// Does nothing if the prefab already has a pool, so repeated calls keep the first
    /// poolInitData.
    /// </summary>
    public void CreatePool(GameObject prefab, ObjectPoolData poolInitData = null) {
        if (_pools.ContainsKey(prefab)) {
            return;
        }

        GameObject child = new GameObject("mfPool-" + prefab.name);
        mfObjectPool pool = child.AddComponent<mfObjectPool>();
        pool.Init(prefab, poolInitData);
        
        child.transform.parent = this.transform;
        _pools.Add(prefab, pool);
    }

    /// <summary>
    /// Parents the pool under the given transform and resets its local transform; the prefab must
    /// not already have a pool, since Dictionary.Add throws on a repeated key.
    /// </summary>
    public void CreateUIPool(GameObject prefab, Transform parent, ObjectPoolData poolInitData = null) {
        if (prefab == null) {
            return;
        }

        GameObject child = new GameObject("mfPool-" + prefab.name);
        mfObjectPool pool = child.AddComponent<mfObjectPool>();
        pool.Init(prefab, poolInitData);
        
        child.transform.parent = parent;
        PluginUtil.InitLocalTransform(child.transform);
        _pools.Add(prefab, pool);
    }

    public bool IsAlreadyPool(GameObject prefab) {
        return _pools.ContainsKey(prefab);
    }

    public mfObjectPoolElement Spawn(GameObject prefab)
    {
        if (null == prefab) {
            return null;
        }

        // A prefab spawned here for the first time gets a pool with default init data.
        CreatePool(prefab);

        mfObjectPoolElement element = _pools [prefab].Spawn();
        return element;
    }

    public mfObjectPoolElement Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Vector3 scale) {
        mfObjectPoolElement element = Spawn(prefab);
        if (element == null) {
            return null;
        }
        element.transform.position = position;
        element.transform.rotation = rotation;
        element.transform.localScale = scale;

        return element;
    }

    public void ClearPool(GameObject prefab) {
        if (_pools.ContainsKey(prefab)) {
            _pools[prefab].Clear();
            // Deactivated before Destroy because Destroy takes effect only at the end of the
            // frame.
            _pools[prefab].gameObject.SetActive(false);
            Destroy(_pools[prefab].gameObject);
            _pools.Remove(prefab);
        }
    }

    public void ClearAll() {
        foreach (KeyValuePair<GameObject, mfObjectPool> pair in _pools) {
            if (pair.Value != null) {
                pair.Value.Clear();
                pair.Value.gameObject.SetActive(false);
                Destroy(pair.Value.gameObject);
            }
        }
        _pools.Clear();

        transform.DestroyChild();
    }
}
