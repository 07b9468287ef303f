/*
 * A PlayMaker action that moves the cinematic camera's field of view linearly from its current
 * value to fov over time seconds. The action finishes only when the coroutine ends. Entering the
 * state again stops a running change before starting a new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MAFIA;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("CutScene")]
    [Tooltip("시네마틱카메라의 fov를 변경합니다.")]
    public class CutSceneAction_ChangeCameraFov : FsmStateAction
    {
        public float time = 0;
        public float fov = 45.0f;

        private Coroutine setFov;

        public override void OnEnter()
        {
            // Stops an earlier change still in progress so two coroutines never write the FOV at
            // once.
            if(setFov != null)
            {
                StopCoroutine(setFov);
            }

            setFov = StartCoroutine(_SetFov());
        }

        IEnumerator _SetFov()
        {
            float nowTimte = Time.time;
            float targetTime = Time.time + time;
            float ratio = 0;
            float startFov = Singleton<GameManager>.Instance.cameraManager.CinematicCamera.fieldOfView;
            float targetFov = fov;
            // With time at zero or less, targetTime is not later than the start time, so the loop
            // never runs (and never divides by time) and the FOV jumps straight to fov.
            while(nowTimte < targetTime)
            {
                nowTimte = Time.time;

                // The fraction of time left goes from 1 to 0, so ratio goes from 0 to 1; for
                // example, halfway through a 2-second change from 60 to 45, ratio is 0.5 and the
                // FOV is 52.5.
                ratio = Mathf.LerpAngle(1.0f, 0.0f, (targetTime - nowTimte) / time);
                Singleton<GameManager>.Instance.cameraManager.CinematicCamera.fieldOfView = startFov + ((targetFov - startFov) * ratio);

                yield return null;
            }
            // Writes the exact target after the loop, because the last frame's ratio can stop just
            // short of 1.
            Singleton<GameManager>.Instance.cameraManager.CinematicCamera.fieldOfView = fov;


            Finish();
        }
    }
}
