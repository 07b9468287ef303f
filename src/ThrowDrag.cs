/*
 * Turns a drag on this widget into a throw offset. A press records the touch ID; once StartDrag
 * has run, drags from that same touch add to throwPosition, and release cancels everything and
 * resets the transform. TriggerStart stores a callback that the next FixedUpdate runs through
 * StartDrag.
 */
using UnityEngine;
using Singleton;
using MafiaDebug;
using MAFIA;

public class ThrowDrag : MonoBehaviour
{
    public UISprite Icon;
    public Vector2 throwPosition = Vector2.zero;

    private int _touchID;
    private bool _started = false;
    private bool _pressed = false;
    private bool _triggerStarted = false;
    private VoidDefault _throwableCallback;

    void OnPress(bool pressed)
    {
        if (NGUITools.GetActive(this.gameObject))
        {
            if (pressed)
            {
                // Further presses while one is held are ignored, so only the first touch drives
                // the drag.
                if (_pressed == false)
                {
                    _touchID = UICamera.currentTouchID;
                    _pressed = true;
                }
            }
            else
            {
                _pressed = false;
                CancelDrag();
            }
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (_started == false) { return; }

        if (_pressed && _touchID == UICamera.currentTouchID)
        {
            if (NGUITools.GetActive(this.gameObject))
            {
                float throwSensitive = Singleton<BattleTestOptionManager>.Instance.throwSensitive;
                // Delta is scaled by 0.1 and the sensitivity option, then each axis is clamped to
                // -100..100, e.g. a 50-pixel drag at sensitivity 2 adds 10.
                this.throwPosition += delta * 0.1f * throwSensitive;
                this.throwPosition.x = Mathf.Clamp(this.throwPosition.x, -100f, 100f);
                this.throwPosition.y = Mathf.Clamp(this.throwPosition.y, -100f, 100f);
            }
        }
    }

    public void TriggerStart(VoidDefault fc)
    {
        _triggerStarted = true;
        _throwableCallback = fc;
    }

    public void StartDrag()
    {
        _started = true;
        _triggerStarted = false;
        throwPosition = Vector2.zero;
       
        if(_throwableCallback != null)
            _throwableCallback();
    }

    public void CancelDrag()
    {
        _started = false;
        _triggerStarted = false;
        _throwableCallback = null;

        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
    }

    void FixedUpdate()
    {
        if (_triggerStarted)
        {
            // StartDrag clears _triggerStarted, so this shrink and the callback happen on a single
            // fixed step.
            transform.localScale -= (Time.fixedDeltaTime / 2f) * Vector3.one;
            StartDrag();
        }
    }
}
