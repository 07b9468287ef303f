/*
 * Keeps one instantiated crosshair per prefab name under the in-game center panel and tracks which
 * one belongs to the selected gun. SetControllActor pre-creates crosshairs for every gun of the
 * shooter and selects the current gun's crosshair in its hidden state. A gun change swaps the
 * selection, creating the crosshair on demand, and carries over whether the previous crosshair was
 * visible. Aim, recoil and hit calls reach only the selected crosshair, and after ShowUI(false)
 * AimOn does nothing until the UI is shown again. OnEnd_Battle and Clear drop the selection and
 * the lookup table.
 */
using UnityEngine;
using System.Collections.Generic;
using MafiaPacket;

public class BattleCrosshairUIController: MonoBehaviour
{
    /// <summary>
    /// Keyed by crosshair name. A name is registered once, because both creation paths run only
    /// after a failed lookup or a ContainsKey check.
    /// </summary>
    Dictionary<string, CrosshairController> _crosshairContainer = new Dictionary<string, CrosshairController>();
    GunBase _selectedGun;
    CrosshairController _selectedCrosshair = null;
    Shooter _owner;

    /// <summary>
    /// Set false by ShowUI(false), which makes AimOn a no-op until ShowUI(true).
    /// </summary>
    bool _show = true;

    public void OnLoadEnd_Battle()
    {
    }

    public void OnStart_Battle()
    {
    }
    
    public void OnEnd_Battle()
    {
        _selectedCrosshair = null;
        _crosshairContainer.Clear();
    }

    public void SetControllActor(Shooter actor)
    {
        _owner = actor;
        _selectedGun = actor.gunManager.selectedGun;


        foreach(var gun in actor.gunManager.guns)
        {
            _CreateCrosshair(gun.Value.gunInfo.stat.crosshair_AssetBundleName, gun.Value.gunInfo.stat.crosshairPrefab);
        }

        // The lookup uses the prefab name, which is the same key used when the crosshairs were
        // created above.
        _selectedCrosshair = _GetCrosshair(_selectedGun.gunInfo.stat.crosshairPrefab);
        
        if(null != _selectedCrosshair)
        { 
            // The selected crosshair starts hidden until AimOn.
            _selectedCrosshair.AimOff();
        }
    }

    public void ChangeGun(GunBase gun)
    {
        _selectedGun = gun;

        ShowGunCrosshair(_selectedGun);
    }

    public void ShowGunCrosshair(GunBase gun)
    {
        // A prefab reference on the gun stat takes priority; otherwise the crosshair is loaded
        // from its asset bundle by name.
        if(gun.gunStat.crossHairPrefab != null)
        {
            ChangeCrosshair(gun.gunStat.crossHairPrefab);
        }
        else
        {
            ChangeCrosshair(gun.gunInfo.stat.crosshair_AssetBundleName, gun.gunInfo.stat.crosshairPrefab);
        }
    }

    public void Clear()
    {
        _selectedCrosshair = null;

        _crosshairContainer.Clear();
    }

    public void ChangeCrosshair(GameObject prefab)
    {
        CrosshairController controller = _GetCrosshair(prefab.name);

        if(null == controller)
        {
            _CreateCrosshair(prefab, prefab.name);

            controller = _GetCrosshair(prefab.name);
        }

        // Reselecting the current crosshair does nothing, so its visibility is kept as it is.
        if(controller == _selectedCrosshair)
        {
            return;
        }

        if(null != controller)
        {
            // The old crosshair's visibility is read before AimOff, so the new one is shown only
            // if the old one was. For example, switching guns while aiming keeps a crosshair on
            // screen.
            bool selected = null != _selectedCrosshair && _selectedCrosshair.gameObject.activeSelf;

            if(null != _selectedCrosshair)
            {
                _selectedCrosshair.AimOff();
            }

            _selectedCrosshair = controller;

            if (selected) _selectedCrosshair.AimOn();
        }
    }

    /// <summary>
    /// Same selection flow as the prefab overload, but the crosshair is created from an asset
    /// bundle when it is not yet cached.
    /// </summary>
    public void ChangeCrosshair(string crosshairAssetBundleName, string crosshairName)
    {
        CrosshairController controller = _GetCrosshair(crosshairName);

        if (null == controller)
        {
            _CreateCrosshair(crosshairAssetBundleName, crosshairName);

            controller = _GetCrosshair(crosshairName);
        }

        if (controller == _selectedCrosshair)
        {
            return;
        }

        if (null != controller)
        {
            bool selected = null != _selectedCrosshair && _selectedCrosshair.gameObject.activeSelf;


            if (null != _selectedCrosshair)
            {
                _selectedCrosshair.AimOff();
            }

            _selectedCrosshair = controller;

            if(selected) _selectedCrosshair.AimOn();
        }
    }

    void _CreateCrosshair(GameObject prefab, string name)
    {
        // When there is no prefab, nothing is registered, so the caller's follow-up lookup returns
        // null and the current selection stays as it is.
        if (null == prefab)
        {
            return;
        }

        GameObject clone = GameObject.Instantiate(prefab);

        if (null != clone)
        {
            CrosshairController component = clone.GetComponent<CrosshairController>();

            if (null != component)
            {
                // Each clone is parented under the center panel, hidden, and given a reset local
                // transform before it is registered, so it appears only on AimOn.
                component.transform.parent = GameManager.Instance.inGameUI.centerPanel.transform;
                clone.SetActive(false);

                PluginUtil.InitLocalTransform(component.transform);
                _crosshairContainer.Add(name, component);
            }
        }
    }

    void _CreateCrosshair(string crossAssetBundleName, string crosshairName)
    {
        if (!_crosshairContainer.ContainsKey(crosshairName))
        {
            // The prefab is loaded from the bundle only when the name is not cached yet.
            GameObject prefab = ResourceManager.Instance.LoadAsset<GameObject>(crossAssetBundleName, crosshairName, LoadedAssetType.Unit);
            _CreateCrosshair(prefab, crosshairName);
        }
    }

    CrosshairController _GetCrosshair(string crosshairName)
    {
        if(_crosshairContainer.ContainsKey(crosshairName))
        {
            return _crosshairContainer[crosshairName];
        }

        return null;
    }

    public void AimOn()
    {
        // Shows the crosshair only when the UI is allowed and the crosshair is currently hidden,
        // so repeated calls do not re-run AimOn.
        if (_show && null != _selectedCrosshair && false == _selectedCrosshair.gameObject.activeSelf)
        {
            _selectedCrosshair.AimOn();
        }
    }

    public void AimOff()
    {
        if (null != _selectedCrosshair && true == _selectedCrosshair.gameObject.activeSelf)
        {
            _selectedCrosshair.AimOff();
        }
    }

    public void ShowUI(bool show)
    {
        _show = show;

        if (false == show)
        {
            if (null != _selectedCrosshair)
            {
                AimOff();
            }
        }
    }


    /// <summary>
    /// The dot position is moved first, then the radius update runs over the given time.
    /// </summary>
    public void UpdateRecoilParam(float radius, Vector2 dotPosition, float time)
    {
        if(null != _selectedCrosshair)
        {
            _selectedCrosshair.SetCenterPosition(dotPosition);
            _selectedCrosshair.UpdateCrosshair(radius, time);
        }
    }

    public void HitAlram(DefenseTypeEnum defenceType)
    {
        if(null != _selectedCrosshair)
        {
            _selectedCrosshair.HitAlram(defenceType);
        }
    }

}
