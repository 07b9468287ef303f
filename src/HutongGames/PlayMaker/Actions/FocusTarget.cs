/*
 * Two focusing actions. FocusObject focuses a UI object found by id, popup name, sub-object name
 * and UI names, then reapplies the tutorial layer every frame in a coroutine until the state
 * exits. FocusTarget dims the screen and focuses each given game object under consecutive ids.
 */
using HutongGames.PlayMaker;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정 오브젝트를 찾아 뎁스를 높여줍니다.")]
    public class FocusObject : FsmStateAction
    {
        [RequiredField]
        public FsmInt id;
        [RequiredField]
        public FsmString popupName;
        public FsmString targetSubObjectName;
        [RequiredField]
        public FsmString[] enableUINames;
        [RequiredField]
        public FsmBool isAutoRestore;
        public FsmBool DimmedRefresh = true;

        public FsmEvent Finished;

        Coroutine _coroutine;

        /// <summary>
        /// Copy of the enableUINames values, passed both to FocusUI and to every LayerToTutorial
        /// call; it is left unchanged when no names are given, so it is null until some entry
        /// supplies names.
        /// </summary>
        string[] uiNames;

        public override void OnEnter()
        {
            if (enableUINames != null && enableUINames.Length > 0)
            {
                uiNames = new string[enableUINames.Length];
                
                for (int i = 0; i < enableUINames.Length; i++)
                    uiNames[i] = enableUINames[i].Value;
            }

            TutorialActions.instance.FocusUI(id.Value, popupName.Value, targetSubObjectName.Value, uiNames, null, isAutoRestore.Value, DimmedRefresh.Value);
            if (Finished != null)
            {
                Fsm.Event(Finished);
            }

            _coroutine = StartCoroutine(FocusTarget());
        }

        public override void OnExit()
        {
            StopCoroutine(_coroutine);
        }
        
        IEnumerator FocusTarget()
        {
            // Waits one frame after FocusUI before reapplying the layer, then reapplies it every
            // frame until OnExit stops the coroutine.
            yield return null;

            while (true)
            {
                TutorialActions.instance.LayerToTutorial(id.Value, popupName.Value, targetSubObjectName.Value, uiNames);
                yield return null;
            }
        }
    }

    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정 타겟의 뎁스를 높여줍니다.")]
    public class FocusTarget : FsmStateAction
    {
        [RequiredField]
        public FsmInt id;
        [RequiredField]
        public FsmGameObject[] target;

        public FsmBool DimmedRefresh = true;

        public FsmEvent Finished;

        public override void OnEnter()
        {
            TutorialActions.instance.ActiveDimmed(true, DimmedRefresh.Value);
            for (int i = 0; i < target.Length; i++)
            {
                // Each target gets its own id counted up from id, e.g. id 10 with three targets
                // uses 10, 11 and 12.
                TutorialActions.instance.FocusUI(id.Value + i, target[i].Value);
            }

            if (Finished != null)
            {
                Fsm.Event(Finished);
            }
        }
    }
}
