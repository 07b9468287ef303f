/*
 * Flies a reward icon from a world object to a UI target. It starts at the object's position on
 * screen, drifts in a random direction while slowing down, then speeds up toward the target. When
 * it arrives, it plays the target's scale animation and destroys itself. It is registered with
 * LocalUIRoot under its type for as long as it exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RewardFlyEffectUI : BaseLocalUI
{
    public float minFreeMoveTime = 0.3f;
    public float maxFreeMoveTime = 0.6f;

    public float minMoveDistance = 0.2f;
    public float maxMoveDistance = 1.0f;

    public float minSpeedFactor = 0.2f;
    public float maxSpeedFactor = 0.6f;

    private Vector3 _destination = Vector3.zero;
    private Vector3 _velocity = Vector3.zero;
    private float _speedFactor = 1.0f;
    private float _randFreeMoveTime;
    private bool _disablePositionUpdate;

    private UIScaleAnimation _scaleAnimation;

    public override void Start()
    {
        Singleton.SingletonWithoutMono<LocalUIRoot>.Instance.Add(typeof(RewardFlyEffectUI), this);
    }

    public override void OnDestroy()
    {
        Singleton.SingletonWithoutMono<LocalUIRoot>.Instance.Remove(typeof(RewardFlyEffectUI), this);
    }

    public override void SetWorldTarget(Transform target)
    {
        base.SetWorldTarget(target);

        // Maps the target's world position into the UI camera's space through viewport
        // coordinates, then sets z to 0 so the icon sits on the UI plane.
        Vector3 pos = this.UICamera.ViewportToWorldPoint(worldCamera.WorldToViewportPoint(targetTransform.transform.position));
        pos.z = 0;
        transform.position = pos;
    }

    public void SetDestination(UIScaleAnimation sprite)
    {
        _scaleAnimation = sprite;
        _destination = sprite.transform.position;

        // The drift speed and direction are random, with the angle taken anywhere in the XY plane.
        // The speed factor and the drift time are also random, each within its own min and max.
        Vector3 velocityUnit = new Vector3(0, UnityEngine.Random.Range(minMoveDistance, maxMoveDistance), 0);

        Quaternion rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f));
        _velocity = rotation * velocityUnit;
        _speedFactor = UnityEngine.Random.Range(minSpeedFactor, maxSpeedFactor);

        _randFreeMoveTime = UnityEngine.Random.Range(minFreeMoveTime, maxFreeMoveTime);
    }

    public override void LateUpdate()
    {
        if (_disablePositionUpdate)
        {
            return;
        }

        // free move
        _randFreeMoveTime -= Time.deltaTime;
        // While drifting, speed drops by 1 unit per second. A starting speed of 0.5 reaches 0
        // after 0.5 seconds.
        if (_randFreeMoveTime >= 0.0f)
        {
            _velocity += -_velocity.normalized * Time.deltaTime;
            transform.position = transform.position + _velocity * Time.deltaTime;
        }
        else
        {
            Vector3 directionToGo = _destination - transform.position;
            // speedFactor is added every frame without scaling by deltaTime, so homing
            // acceleration grows with frame rate.
            _velocity += directionToGo.normalized * _speedFactor;

            Vector3 deltaMove = _velocity * Time.deltaTime;
            // The flight ends when the target is within about 2.24 units (a squared distance of
            // 5), or when this frame's step would reach or pass it.
            if (directionToGo.sqrMagnitude < 5 || (directionToGo.sqrMagnitude <= deltaMove.sqrMagnitude))
            {
                // Stops any further movement, because Destroy only takes effect at the end of the
                // frame.
                _disablePositionUpdate = true;
                _End();
            }
            else
            {
                transform.position = transform.position + deltaMove;
            }
        }
	}

    private void _End()
    {
        if (null != _scaleAnimation)
        {
            _scaleAnimation.Play();
        }

        Destroy(gameObject);
    }
}
