using UnityEngine;
using Singleton;

/// <summary>
/// One donation tab: the donatable list, the family point gauge and the donate button. Picks stay
/// pending until Donate sends them.
/// </summary>
public abstract class DonationList : MonoBehaviour
{
	public GameObject donationInfoPanel;
	public GridBase donationInfoGrid;
	public GridBase donationGridList;
	public DisableButton donateButton;
	public UILabel donateLabel;
	public DonationGaugeController familyPointGauge;

	public abstract void InitDonationInfo();
	public abstract void ClearDonationInfo();
	public abstract void Donate();
	public abstract void CheckDonatable();
	protected abstract void _UpdateCell();
	protected abstract void _ClearDonatedCell();

	/// <summary>
	/// Subclasses rebuild their list after this.
	/// </summary>
	public virtual void InitDonationList()
	{
		familyPointGauge.Reset();
		InitDonationInfo();
	}

	/// <summary>
	/// The day's points were reset: pending picks are dropped and the gauge starts again. Subclasses
	/// refresh their cells after this.
	/// </summary>
	public virtual void OutDateDonationList()
	{
		_ClearDonatedCell();
		familyPointGauge.Reset();
		CheckDonatable();
	}

	protected WasDataResult _WaitForDonationResponseCustom(LitJson.JsonReader reader, string key)
	{
		return WasDataResult.Success;
	}

	/// <summary>
	/// The response has already stored the new family and point values.
	/// </summary>
	protected void _WaitForDonationResponseSuccess()
	{
		RadioStation.SetStopCurrencyUpdate(false);

		_ClearDonatedCell();
		familyPointGauge.Reset();
		familyPointGauge.UpdateFamilyLevel(_FamilyExpRatio());
		_UpdateCell();
		CheckDonatable();
	}

	static float _FamilyExpRatio()
	{
		MasterData.WASObject_Family family = Singleton<LocalUserData>.Instance.family;
		if (family.IsMaxLevel || family.family_max_exp == 0)
			return 1f;

		return (float)family.family_exp / (float)family.family_max_exp;
	}
}
