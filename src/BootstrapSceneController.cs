/*
 * Opens the start-wait popup with no callbacks, then moves straight to the title scene.
 */
using UnityEngine;

/// <summary>
/// Bootstrap 씬코드.
/// </summary>
public class BootstrapSceneController : MonoBehaviour
{
    void Start ()
    {
        PopupManager.Open<GameStartWaitPopup>(null, null, null, true);
        mfSceneManager.Instance.ChangeScene(SCENE_TYPE.SCENE_TITLE);
    }
}
