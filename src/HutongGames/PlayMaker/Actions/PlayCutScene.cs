/*
 * Plays the cutscene with the given ID and sends Finished when it closes. The first callback calls
 * HideAll with the story and fade popup names and mutes the BGM; the second unmutes it and unhides
 * the popups.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("ID에 해당하는 컷씬을 실행하여 줍니다.")]

    public class PlayCutScene : FsmStateAction
    {
        public FsmInt ID;
        public FsmEvent Finished;
		public FsmBool TouchLock = false;

        public override void OnEnter()
        {
			var result = TutorialActions.instance.PlayCutScene((uint)ID.Value, (PopupBase popupbase) =>
			{
				PopupManager.HideAll(
					"StoryPopup",
					"FadeInOutPopup");

				Singleton<SoundManager>.Instance.BGM.Mute();
			},
			(PopupBase popupbase) =>
			{
				// With TouchLock on, the dimmed layer is turned on as the cutscene closes.
				if (TouchLock.Value)
					TutorialActions.instance.ActiveDimmed(true);
				
				Singleton<SoundManager>.Instance.BGM.Unmute();
				PopupManager.UnHideAll();

				if (null != Finished)
				{
					Fsm.Event(Finished);
				}
			});

			// When PlayCutScene returns false, Finished is sent at once instead of from the close
			// callback.
			if (!result && null != Finished)
				Fsm.Event(Finished);
        }
    }
}
