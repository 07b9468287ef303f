/*
 * Locks the money bar while this object is enabled and unlocks it when the object is disabled.
 */
using UnityEngine;

public class LoadingLock : MonoBehaviour
{
    void OnEnable()
    {
        RadioStation.LockMoneyBar();
    }

    void OnDisable()
    {
        RadioStation.UnLockMoneyBar();
    }
}
