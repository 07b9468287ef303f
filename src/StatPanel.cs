/*
 * Base UI panel for one upgradable stat, with labels, sliders and upgrade buttons; subclasses
 * supply the gun data and the upgrade actions, which are empty here.
 */
using UnityEngine;

public class StatPanel : MonoBehaviour
{
	public int statType;            // 거리 공격력 체력 이동속도 등등.
	public UILabel level;
	public UILabel stat;
	public UILabel statName;
	public UILabel statNew;
	public UISlider slider;
    public UISlider sliderMax;
    public UISlider sliderUpgrade;
	public GameObject upgradeBtn;
	public GameObject upgradable;
	public GameObject upgraded;

    public int upgradeMax;
	public int upgradeLevel;

    public GameObject eventListener;

    public GameObject upgradeConfirmBtn;

    public virtual void ApplyGunInfo(MasterData.WAS_GunInfo gun)
    {
    }

    public virtual void OnUpgradeBtn()
	{

	}

    public virtual void OnUpgradeCancel()
    {
        // Cancelling hides the confirm button, the preview label and the preview slider; each is
        // checked first, so a panel may leave any of them unassigned.
        if (upgradeConfirmBtn)
        {
            upgradeConfirmBtn.SetActive(false);
        }

        if (statNew)
        {
            statNew.gameObject.SetActive(false);
        }

        if (sliderUpgrade)
        {
            sliderUpgrade.gameObject.SetActive(false);
        }
    }

    public virtual void OnUpgradeConfirmBtn()
    {

    }
}
