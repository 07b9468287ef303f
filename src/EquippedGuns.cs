/*
 * Shows a loadout's main, sub and driver guns, each as a GunIcon under its own pivot. Each icon is
 * created from prefabGunIcon through PluginUtil.Instantiate the first time its property is read,
 * and is reused after that. Both UpdateGuns overloads pass the same check type and check value to
 * all three icons; the second one also passes a customDPS delegate.
 */
using UnityEngine;

public class EquippedGuns : MonoBehaviour
{
	public GunIcon prefabGunIcon;
	public Transform pivotMainGun;
	public Transform pivotSubGun;
	public Transform pivotDriverGun;

	protected GunIcon _mainGun;
	protected GunIcon _subGun;
	protected GunIcon _driverGun;

	/// <summary>
	/// Lazy creation means an icon exists only after UpdateGuns or a subclass reads this property.
	/// A subclass can replace the icon through the setter, and a null it assigns causes a new icon
	/// to be created on the next read.
	/// </summary>
	protected GunIcon MainGun
	{
		get
		{
			if (_mainGun == null)
				_mainGun = PluginUtil.Instantiate(prefabGunIcon, pivotMainGun);
			return _mainGun;
		}
		set { _mainGun = value; }
	}

	protected GunIcon SubGun
	{
		get
		{
			if (_subGun == null)
				_subGun = PluginUtil.Instantiate(prefabGunIcon, pivotSubGun);
			return _subGun;
		}
		set { _subGun = value; }
	}

	protected GunIcon DriverGun
	{
		get
		{
			if (_driverGun == null)
				_driverGun = PluginUtil.Instantiate(prefabGunIcon, pivotDriverGun);
			return _driverGun;
		}
		set { _driverGun = value; }
	}

    public void UpdateGuns(MasterData.WAS_GunInfo mainGun, MasterData.WAS_GunInfo subGun, MasterData.WAS_GunInfo driverGun, GunIcon.GunSlotCheckType checkType = GunIcon.GunSlotCheckType.None, uint slotCheckVar = 0)
    {
        MainGun.UpdateGunIcon(mainGun, checkType, slotCheckVar);
        SubGun.UpdateGunIcon(subGun, checkType, slotCheckVar);
        DriverGun.UpdateGunIcon(driverGun, checkType, slotCheckVar);
    }
	/// <summary>
	/// Same as the first overload, but customDPS is also passed to each icon's UpdateGunIcon.
	/// </summary>
	public void UpdateGuns(MasterData.WAS_GunInfo mainGun, MasterData.WAS_GunInfo subGun, MasterData.WAS_GunInfo driverGun, GunIcon.ReturnString customDPS, GunIcon.GunSlotCheckType checkType = GunIcon.GunSlotCheckType.None, uint slotCheckVar = 0)
	{
		MainGun.UpdateGunIcon(mainGun, checkType, slotCheckVar, customDPS);
		SubGun.UpdateGunIcon(subGun, checkType, slotCheckVar, customDPS);
		DriverGun.UpdateGunIcon(driverGun, checkType, slotCheckVar, customDPS);
	}
}
