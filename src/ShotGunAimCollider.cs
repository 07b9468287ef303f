/*
 * A trigger volume that counts overlapping colliders and, on every enter or exit, tells a callback
 * whether at least one overlap remains.
 */
using UnityEngine;

public class ShotGunAimCollider : MonoBehaviour
{
    System.Action<bool> _onCollide;

	// 충돌 카운트를 센다
    int collideCount;
	
	/// <summary>
	/// Rescales the volume, swaps the callback and resets the count to zero.
	/// </summary>
	public void ResetCollider(Vector3 scale, System.Action<bool> callback)
    {
        gameObject.transform.localScale = scale;
        _onCollide = callback;
        collideCount = 0;
    }
    public void EnableCollider(bool enable)
    {
        gameObject.SetActive(enable);
    }

    void OnTriggerEnter(Collider col)
    {
		//충돌 체스 증가
        collideCount ++;
        UpdateCount();
    }
    void OnTriggerExit(Collider col)
    {
		//충돌체스 감소
        collideCount --;
        UpdateCount();
    }
	
    /// <summary>
    /// A count of 2 reports true and 0 reports false; with no callback set, nothing happens.
    /// </summary>
    public void UpdateCount()
    {
        if (0 < collideCount)
        {
            if (null != _onCollide)
            {
                _onCollide(true);
            }
        }
        else
        {
            if (null != _onCollide)
            {
                _onCollide(false);
            }
        }
    }
}
