/*
 * Fades an NGUI panel in and out, and either pins it in place or makes it follow a world object on
 * screen. SetWorldTarget finds the cameras for the target's layer and this object's layer, and
 * LateUpdate uses them every frame. SetVisibleUI and the fade coroutine share coroutineAlpha, so a
 * new fade first stops the old one. Subclasses must supply Start and OnDestroy.
 */
using System.Collections;
using UnityEngine;

public abstract class BaseLocalUI : MonoBehaviour {

    public UIPanel  panel;
    public float    fadeInOutTime = 0.2f;

    /// <summary>
    /// Starts true, so a first SetVisibleUI(true) changes nothing, whatever the panel's alpha is.
    /// </summary>
    protected bool      visible = true;

    protected Camera    worldCamera;
    protected Camera    UICamera;
    protected Transform targetTransform;
    protected Coroutine coroutineAlpha;

    public virtual void SetVisibleUI( bool enable, bool immediate = false ) {
        // Unity cannot start coroutines on an inactive object, so the call returns without
        // touching the visible flag.
        if ( !gameObject.activeSelf ) {
            return;
        }
        
        if ( visible != enable ) {

            // This stops the old fade so that two coroutines never write alpha at the same time.
            if ( null != coroutineAlpha ) {
                StopCoroutine( coroutineAlpha );
            }
            visible = enable;

            if ( immediate ) {
                if ( visible )
                    panel.alpha = 1f;
                else
                    panel.alpha = 0f;
            }
            else {
                if ( visible ) {
                    coroutineAlpha = StartCoroutine( _CoroutineAlpha( 1f, fadeInOutTime ) );
                }
                else {
                    coroutineAlpha = StartCoroutine( _CoroutineAlpha( 0f, fadeInOutTime ) );
                }
            }

        }

    }//public virtual void SetVisibleUI( bool enable, bool immediate = false ) {

    /// <summary>
    /// UI가 위치 할 World 오브젝트의 트랜스폼을 기억합니다.
    /// 매프레임 이 오브젝트 주변에서 UI가 움직입니다.
    /// </summary>
    public virtual void SetWorldTarget( Transform target ) {
        worldCamera = NGUITools.FindCameraForLayer( target.gameObject.layer );
        UICamera = NGUITools.FindCameraForLayer( gameObject.layer );
        targetTransform = target;
    }

    /// <summary>
    /// 매프레임 유지되는 변경되지 않는 위치로 UI가 고정됩니다.
    /// </summary>
    public virtual void SetPosition( Vector3 position ) {
        transform.position = position;
    }

    public virtual void LateUpdate() {

        if ( null != worldCamera && null != targetTransform ) {
            // The world camera maps the target to viewport coordinates from 0 to 1, and the UI
            // camera maps them back, so the UI sits where the target shows on screen.
            Vector3 newPosition = UICamera.ViewportToWorldPoint( worldCamera.WorldToViewportPoint( targetTransform.transform.position ) );
            newPosition.z = 0f;
            transform.position = newPosition;
        }

    }

    public abstract void Start();
    public abstract void OnDestroy();

    IEnumerator _CoroutineAlpha( float to, float duration ) {
        float curAlpha = panel.alpha;
        // Speed is the distance left divided by duration, so the fade takes about the same time
        // from any start. For example, going from 0.25 to 1 over 0.2s gives 3.75 per second.
        float speed = ( to - panel.alpha ) / duration;
        if ( curAlpha < to ) {
            // The loop runs until the unclamped value passes 1, and then the line after it sets
            // alpha to exactly 1.
            while ( curAlpha <= 1 ) {
                curAlpha += speed * Time.deltaTime;
                panel.alpha = Mathf.Clamp01( curAlpha );
                yield return null;
            }
            panel.alpha = 1f;
        }
        else {
            while ( curAlpha >= 0 ) {
                curAlpha += speed * Time.deltaTime;
                panel.alpha = Mathf.Clamp01( curAlpha );
                yield return null;
            }
            panel.alpha = 0f;
        }
        // Cleared so a later SetVisibleUI does not stop a coroutine that has already finished.
        coroutineAlpha = null;
    }

}//public abstract class BaseLocalUI : MonoBehaviour {
