/*
 * Grid cell for one car skin that takes its state from the player's unlocked skins and the skin
 * shop table, and sends buy and equip requests. _UpdateUI picks Purchased, LeagueLock or UnLocked
 * and sets the matching selector index, price, talent label and icon. The equipped skin selects
 * itself through OnClickButton, which tells the owning grid to show it and unselect the other
 * cells. After a successful buy or equip the cell redraws itself and broadcasts a user-data
 * update.
 */
using System.Linq;
using MasterData;
using Singleton;
using UnityEngine;

public class CarSkinButton : GridCellBase 
{
	/// <summary>
	/// Cast to int as the statusSelector index, so the order must match the selector's children.
	/// </summary>
	private enum CarSkinButtonType
	{
		LeagueLock,
		UnLocked,
		Purchased
	}

	public UITexture textureIcon;
	public GameObject objectCheck;
	public GameObject objectSelect;
	public UILabel labelTalent;
	public GameObject objectNew;
	public ObjectSelector statusSelector;
	public LeagueLock leagueLock;
	public MafiaNewBuyButton buyCarSkinButton;
	public UIButton carSelectButton;

	private CarSkinButtonData _carSkinButtonData;
	/// <summary>
	/// Assigned only while the skin is not unlocked; BuyCarSkin and SendBuyCarSkin read it.
	/// </summary>
	private MasterShop_CarSkin _carSkinShop;

	public uint CarSkinID
	{
		get { return _carSkinButtonData.carSkinID; }
	}

	protected override void Awake()
	{
		base.Awake();
		buyCarSkinButton.callBack = BuyCarSkin;
	}

	protected override void UpdateCellData(object data)
	{
		_carSkinButtonData = data as CarSkinButtonData;
		_UpdateUI();
	}

	private void _UpdateUI()
	{
		objectNew.SetActive(_carSkinButtonData.isNewSkin);

		MasterCarSkinInfo masterCarSkin = MasterTable.Instance.GetMasterCarSkinInfo(_carSkinButtonData.carSkinID);

		CarSkinButtonType state;
		bool isUnlocked = Singleton<LocalUserData>.Instance.IsUnlockedCarSkin(_carSkinButtonData.carSkinID);
		if (isUnlocked)
		{
			state = CarSkinButtonType.Purchased;
			labelTalent.gameObject.SetActive(false);
			// The current car's equipped skin gets the tick, its select button is disabled and it
			// selects itself.
			if (Singleton<LocalUserData>.Instance.GetCurrentCar().car_skin_master_id != _carSkinButtonData.carSkinID)
			{
				objectCheck.SetActive(false);
				carSelectButton.isEnabled = true;
			}
			else
			{
				objectCheck.SetActive(true);
				carSelectButton.isEnabled = false;
				OnClickButton();
			}
		}
		else
		{
			_carSkinShop = MasterTable.Instance.GetMasterShopCarSkin(_carSkinButtonData.carSkinID);

			// Hidden shop skins deactivate the whole cell and skip the selector and icon updates.
			if (_carSkinShop.IsHide)
			{
				gameObject.SetActive(false);
				return;
			}

			if (_carSkinShop.IsLockByLeague)
			{
				state = CarSkinButtonType.LeagueLock;
				leagueLock.SetLock(_carSkinShop.UnlockLeague);
			}
			else
			{
				state = CarSkinButtonType.UnLocked;
				buyCarSkinButton.SetPrice((DefsShop.CURRENCY_TYPE)_carSkinShop.PriceType, _carSkinShop.Price);
			}
			// The talent label appears only for a non-zero talent point; a value of 3 shows "+3".
			labelTalent.gameObject.SetActive(_carSkinShop.TalentPoint != 0);
			labelTalent.text = string.Format("+{0}", _carSkinShop.TalentPoint);
		}

		statusSelector.Select((int)state);
		// League-locked skins use the disabled icon texture.
		if (state == CarSkinButtonType.LeagueLock)
		{
			textureIcon.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(masterCarSkin.Icon_AssetBundleName, masterCarSkin.DisableIcon_Rtexture, LoadedAssetType.Texture);
		}
		else
		{
			textureIcon.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(masterCarSkin.Icon_AssetBundleName, masterCarSkin.Icon_Rtexture, LoadedAssetType.Texture);
		}
	}

	/// <summary>
	/// Only UnSelect is handled, and it hides the selection frame.
	/// </summary>
	public override void ProcessGridCellEvent(GridCellEvent gridEvent)
	{
		switch (gridEvent)
		{
			case GridCellEvent.UnSelect:
				objectSelect.gameObject.SetActive(false);
				break;
		}
	}

	public void OnClickButton()
	{
		objectNew.SetActive(false);
		objectSelect.gameObject.SetActive(true);
		grid.ProcessGridBaseEvent(this, GridBaseEvent.Select);
	}

	public void BuyCarSkin()
	{
		PopupManager.Open<InfoPopup>(InfoPopupData.MakePurchaseInfo((DefsShop.CURRENCY_TYPE)_carSkinShop.PriceType, _carSkinShop.Price, Localization.Get(_carSkinShop.Name), SendBuyCarSkin), _ => Singleton<CEO>.Instance.ShowLoadingIndicator());
	}

	private void SendBuyCarSkin()
	{
		var wasBuyCarSkin = new WAS_BUY_CAR_SKIN();
		wasBuyCarSkin.reqData.shop_car_skin_master_id = _carSkinShop.ID;
		wasBuyCarSkin.resWasDataSuccessFn += _packet =>
		{
			SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Code_Purchase_Notification", Localization.Get(_carSkinShop.Name)), SimpleInfoPopupData.SimpleInfoType.Info);
			RadioStation.UserDataUpdated();
			_UpdateUI();
		};
		wasBuyCarSkin.Send(true);
	}

	/// <summary>
	/// Equips this skin on its own car, taking the car ID from the skin's master entry; on success
	/// _UpdateUI redraws the cell as equipped.
	/// </summary>
	public void OnEquip()
	{
		var masterCarInfo = MasterTable.Instance.GetMasterCarSkinInfo(_carSkinButtonData.carSkinID);

		var wasChangeCar = new WAS_CHANGE_CAR();
		wasChangeCar.reqData.car_master_id = masterCarInfo.CarID_TCar_CarID;
		wasChangeCar.reqData.car_skin_master_id = _carSkinButtonData.carSkinID;
		wasChangeCar.resWasDataSuccessFn += _packet =>
		{
			_UpdateUI();
			RadioStation.UserDataUpdated();
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Notification_CarSkin_Change"), SimpleInfoPopupData.SimpleInfoType.Info);
		};
		wasChangeCar.Send(true);
	}
}
