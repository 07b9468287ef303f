/*
 * Shows the local user's total attack and defense. While enabled, an ATK change redraws both
 * values. A gun attack update redraws only attack, computed with the three given guns; defense
 * keeps its last value.
 */
using UnityEngine;

public class MoneyBarMyPower : MonoBehaviour {

    public UILabel labelATK;
    public UILabel labelDEF;

    void OnEnable()
    {
        RadioStation.OnMyATKChanged += _UpdateMyPower;
        RadioStation.OnGunsATKUpdate += _UpdateCustomPower;

        _UpdateMyPower();
	}

    void OnDisable()
    {
        RadioStation.OnMyATKChanged -= _UpdateMyPower;
        RadioStation.OnGunsATKUpdate -= _UpdateCustomPower;
    }

    void _UpdateMyPower()
    {
        labelATK.text = Singleton.Singleton<LocalUserData>.Instance.GetTotalATK().ToString("N0");
        labelDEF.text = Singleton.Singleton<LocalUserData>.Instance.GetTotalDEF().ToString("N0");
    }

    void _UpdateCustomPower( MasterData.WAS_GunInfo gun1, MasterData.WAS_GunInfo gun2, MasterData.WAS_GunInfo gun3 )
    {
        // Only ATK is recomputed for the given guns, so the label previews attack with that
        // loadout.
        labelATK.text = Singleton.Singleton<LocalUserData>.Instance.GetTotalATKWithCustomGuns(gun1, gun2, gun3).ToString("N0");
    }
}
