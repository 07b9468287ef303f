/*
 * Handles the Escape key, which is the Android back button, unless a tutorial is running or the
 * CEO has locked it. It asks the popup manager which back action applies and dispatches on it: go
 * back a scene, close the last popup, let the popup handle it, or open the exit popup. If no
 * action is found, it ends the battle when in the battle scene.
 */
using UnityEngine;
using Singleton;

public class AndroidBackButton : MonoBehaviour
{
  private void Awake()
  {
  }

  private void Update()
  {
    if (Singleton<TutorialManager>.Instance.isPlaying)
      return;
    if (Singleton<CEO>.Instance.lockAndroidBackButton)
      return;
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      BackProcessType type = BackProcessType.NONE;
      // Notifies the popup manager before the lookup below.
      Singleton<CEO>.Instance.popupManager.EnterBackButton();
      if (Singleton<CEO>.Instance.popupManager.TryFindBackProcessType(out type))
      {
        if (type == BackProcessType.BACK_SCENE)
        {
          RadioStation.PopupBack();
          return;
        }
        if (type == BackProcessType.CLOSE_CANCEL)
        {
          Singleton<CEO>.Instance.popupManager.CloseLastOpenedPopup();
          return;
        }
        if (type == BackProcessType.CUSTOM)
        {
          PopupBase lastPopup = Singleton<CEO>.Instance.popupManager.GetLastPopup();
          if (lastPopup != null)
            lastPopup.OnEventCustomBackBtn();
          return;
        }
        if (type == BackProcessType.GAME_EXIT_433)
        {
          PopupManager.Open<ExitPopup>(null, null, null, true);
          return;
        }
        // A type was found but matched none of the cases above; only the lobby reacts, by offering
        // to exit.
        if (Singleton<mfSceneManager>.Instance.nowZone == GAME_ZONE_TYPE.Lobby)
        {
          PopupManager.Open<ExitPopup>(null, null, null, true);
          return;
        }
      }
      else if (Singleton<mfSceneManager>.Instance.NowScene == SCENE_TYPE.SCENE_BATTLE)
        Singleton<GameManager>.Instance.EndBattle();
    }
  }
}
