/*
 * Shows a timed splash popup: once opening ends it waits timeDuration seconds, runs the optional
 * next callback taken from CIPopupData, then opens an auto-closing fade that closes this popup
 * when its fade-in finishes.
 */
using System;
using MafiaDebug;

namespace MAFIA
{
    public class PublisherCIPopup : PopupBase
    {
        public float timeDuration = 0.0f;

        private Action nextCI = null;

        public override void OnOpenEnter(object data, Action callback)
        {
            CIPopupData ciData = data as CIPopupData;
            // The data must be a CIPopupData, because its callback is read here before base
            // handling runs.
            nextCI = ciData.nextCICallback;

            base.OnOpenEnter(data, callback);

            Debug.Log("[Platform]", " PublisherCIPopup OnOpenEnter");
        }
        public override void OnOpenEnd()
        {
            Invoke("End", timeDuration);
        }

        public override void OnCloseEnd()
        {
        }

        public void End()
        {
            if (nextCI != null)
            {
                nextCI();
            }

            // Close is passed as fadeInDoneCallback, so this popup closes only after the fade-in
            // has finished.
            PopupManager.Open<FadeInOutPopup>(new FadeInOutData() { autoClose = true, fadeInDoneCallback = Close });
        }
    }

    public class CIPopupData
    {
        public Action nextCICallback;
    }
}
