/*
 * Fades a GameObject's UIWidget alpha from its alpha at entry to a target value, easing it over a
 * duration that starts after a delay. OnEnter records the start time and start alpha, and OnUpdate
 * writes the eased alpha each frame, then snaps to the target and stops once the duration has
 * passed. If the object has no UIWidget, nothing animates.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
   

    [ActionCategory("iTween")]
    public class iTweenAlphaTo : iTweenFsmAction
    {

        [RequiredField]
        public FsmOwnerDefault gameObject;
        public FsmFloat delay;                      /* Summary: The time in seconds the animation will wait before beginning. Default - 0 and Optional */
        public FsmFloat duration;
        public LeanTweenType easeType = LeanTweenType.linear;
        public FsmFloat to;

        protected float _startAlpha = 1.0f;
        protected LeanTween.DelFunc _alphaFunction;
        protected bool _enableUpdate = false;
        protected float _startTime = 0.0f;
        protected UIWidget _widget;

        public override void OnEnter()
        {
            OnEnteriTween(gameObject);
            _alphaFunction = Util.GetEasingFunction(easeType);
            _enableUpdate = true;

            _startTime = Time.time;

            _widget = gameObject.GameObject.Value.GetComponent<UIWidget>();
            if( null != _widget )
            {
                _startAlpha = _widget.alpha;
            }
        }

        public override void OnExit()
        {
            OnExitiTween(gameObject);
        }

        public override void OnUpdate()
        {
            if(_enableUpdate && null != _widget )
            {
                // Elapsed time is negative during the delay, and Clamp01 turns that into 0, so
                // alpha holds at its start value. For example, with delay 0.5 and duration 2, at
                // 1.5 seconds after entry elapsed is 1 and the fraction is 0.5.
                float elapsedTime = (Time.time - delay.Value - _startTime);
                if ( elapsedTime > duration.Value )
                {
                    // Clearing the flag stops later frames from writing alpha again once the
                    // target is set.
                    _enableUpdate = false;
                    _widget.alpha = to.Value;
                }
                else if (elapsedTime <= duration.Value )
                {
                    _widget.alpha = _alphaFunction(_startAlpha, to.Value, Mathf.Clamp01(elapsedTime / duration.Value));
                }
            }
            base.OnUpdate();
        }

       
    }
}
