/*
 * Pans a scene camera from UI touch input inside a popup. Opening switches the money bar to its
 * back-button type, registers _OnExit as this popup's back action, which reloads the lobby scenes,
 * and keeps the Camera passed as data. Drag, double click and click then act on that camera.
 */
using UnityEngine;

public class FamilyBattleScenePopup : PopupBase
{
    Camera _familyBattleSceneCamera = null;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.Back), null);

        //이렇게 팝업백 액션물려줘서 눌렀을떄 먼가 할수있게함
        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, _OnExit));

        // The touch handlers below dereference this field, and "as" yields null for anything but a
        // Camera, so the open data must be the camera.
        _familyBattleSceneCamera = data as Camera;
        base.OnOpenEnter(data, callback);
    }

    void _OnExit()
    {
        Singleton.Singleton<CEO>.Instance.LoadAgitScenes(GAME_ZONE_TYPE.Lobby);
    }

    public void OnDrag()
    {
        // Screen drag maps to the world x/z plane at half rate: a touch delta of (10, 4) moves the
        // camera x by -5 and z by -2.
        _familyBattleSceneCamera.transform.position = new Vector3(_familyBattleSceneCamera.transform.position.x - UICamera.currentTouch.delta.x * 0.5f, _familyBattleSceneCamera.transform.position.y, _familyBattleSceneCamera.transform.position.z - UICamera.currentTouch.delta.y * 0.5f);
    }

    public void OnDoubleClick()
    {
        _familyBattleSceneCamera.transform.localPosition = Vector3.zero;
    }

    public void OnClick()
    {
        Ray ray = _familyBattleSceneCamera.ScreenPointToRay(UICamera.currentTouch.pos);

        // The ray only hits layers this camera renders, out to its far clip distance.
        int layerMask = _familyBattleSceneCamera.cullingMask;

        RaycastHit hit;
        GameObject new_selectionD = null;
        if (Physics.Raycast(ray, out hit, _familyBattleSceneCamera.farClipPlane, layerMask))
        {
            new_selectionD = hit.collider.gameObject;
            Debug.LogErrorFormat("HItted Object : {0}", new_selectionD.name);
        }
    }
}
