/*
 * Action panel for the chosen gun. SetGunIcon must run before either popup method, because both
 * read currentGunIcon. Equip is disabled when the gun is already equipped. Upgrade, with its gold
 * cost, is shown when there are enough cards, and Info is shown otherwise.
 */
using UnityEngine;

public class GunListGridSelectedCell : MonoBehaviour 
{
    public UIButton buttonInfo;
    public UIButton buttonEquip;
    public MafiaNewBuyButton buttonUpgrade;

    private GunIcon currentGunIcon;

    private void Awake()
    {
    }

    public void ShowGunEquipPopup()
    {
        PopupManager.Open<GunEquipPopup>(currentGunIcon);
    }

    public void SetGunIcon(GunIcon gunIcon)
    {
        currentGunIcon = gunIcon;
        
        buttonEquip.isEnabled = !currentGunIcon.CurrentWASGunInfo.IsEquipedGun(Singleton<LocalUserData>.Instance);

        bool showUpgrade = currentGunIcon.CurrentWASGunInfo.EnoughCards();
        buttonUpgrade.gameObject.SetActive(showUpgrade);

        MasterData.MasterGunLevelInfo masterGunLevelInfo = MasterTable.Instance.GetMasterGunLevelInfo(currentGunIcon.CurrentWASGunInfo.gun_level);
        // The upgrade price comes from the level table for the gun's current level and grade; it
        // is set even when the button is hidden.
        buttonUpgrade.SetGold(masterGunLevelInfo.GetUpgradeGold(currentGunIcon.CurrentWASGunInfo.GunGrade));

        buttonInfo.gameObject.SetActive(!showUpgrade);
    }

    public void ShowGunInfoPopup()
    {
        PopupManager.Open<GunInfoPopup>(new GunInfoPopupData(currentGunIcon.GunMasterID));
    }
}
