/*
 * Shows a 3D gun stand and text for a gun record passed as data. Each open destroys the previous
 * stand and spawns a new one. When the data is a WAS_GunInfo, the stand renders into
 * textureRenderTarget and the name, category and description labels are filled; otherwise the
 * labels keep their old text.
 */
using UnityEngine;

public class GunDescriptionPopup : PopupBase
{
    public GunStand prefabGunStand;
    public UITexture textureRenderTarget;
    public UILabel labelGunName;
    public UILabel labelGunCategory;
    public UILabel labelGunDesc;

    GunStand _loadedGunStand;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        if (_loadedGunStand != null)
        {
            Destroy(_loadedGunStand.gameObject);
        }

        // A stand is created on every open, even when the data is not a gun record.
        _loadedGunStand = PluginUtil.Instantiate(prefabGunStand, transform);

        MasterData.WAS_GunInfo gunInfo = data as MasterData.WAS_GunInfo;

        if (gunInfo != null)
        {
            _loadedGunStand.SetTargetTexture(textureRenderTarget);
            _loadedGunStand.SetGunInfo(gunInfo);

            labelGunName.text = gunInfo.GetGunName();
            labelGunCategory.text = Localization.Get(gunInfo.MasterGun.Category);
            labelGunDesc.text = Localization.Get(gunInfo.MasterGun.Gun_Desc);
        }

        base.OnOpenEnter(data, callback);
    }
}
