/*
 * Drives a general info popup whose layout comes from an InfoPopupData record passed to
 * OnOpenEnter. Its popupType picks the visible child in selector and decides how the args array is
 * read. For buy-style types, _UpdateUI instantiates a price button under that child and wires it
 * back to OnButton1Click; OnCloseEnd destroys it, so each open builds a fresh one. Button 1 does
 * one of three things: runs the caller's callback, sends a shortfall to NotEnoughCurrency, or
 * sends a quick-exchange request whose success runs the callback instead. Static helpers build the
 * data and open the popup through PopupManager.
 */
using System;
using UnityEngine;
using MafiaPacket;
using Singleton;

public class InfoPopup : PopupBase
{
	public MafiaNewBuyButton prefabNewBuyButton;

	public UILabel labelTitle;
	public UILabel infoTextLabel;
	public UILabel btn1Text;

	public GameObject btns;
	public ObjectSelector selector;

	InfoPopupData popupData;

	/// <summary>
	/// Created during an open only for buy-style types and destroyed in OnCloseEnd. OnButton1Click
	/// reads it for BUY, LevelUp and BUY_BY_GEM, so it must exist whenever those types are shown.
	/// </summary>
	MafiaNewBuyButton loadedNewBuyButton = null;

	/// <summary>
	/// Puts the currency type and price into args in the order the LevelUp case of _UpdateUI
	/// unboxes them; price is unboxed there as uint, so it must stay a boxed uint.
	/// </summary>
	public static void ShowLevelUp(string levelUpName, DefsShop.CURRENCY_TYPE type, uint price, System.Action callBack)
	{
		InfoPopupData data = new InfoPopupData();

		data.popupType = DefsEnum.InfoPopupType.LevelUp;
		data.infoText = Localization.Format("Label_LevelUp_Common", levelUpName, DefsString.ToCurrencyStringColor(type, (uint)price));
		data.btn1CallBack = callBack;
		data.args = new object[] { type, price };

		PopupManager.Open<InfoPopup>(data);
	}

	/// <summary>
	/// Reads customKey from the current data, so it is only meaningful after OnOpenEnter has stored
	/// popupData.
	/// </summary>
	public string Key
	{
		get
		{
			return popupData.customKey;
		}
	}

	/// <summary>
	/// data must be an InfoPopupData, because _UpdateUI dereferences popupData without a null
	/// check. The data is stored and the UI filled before the base open runs.
	/// </summary>
	public override void OnOpenEnter(object data, System.Action callback)
	{
		popupData = data as InfoPopupData;
		_UpdateUI();

		base.OnOpenEnter(data, callback);
	}

	private void SetPopupMsg(string msg)
	{
		// Every message goes through the CODE_Base_Color format string rather than being shown
		// raw.
		infoTextLabel.text = Localization.Format("CODE_Base_Color", msg);
	}
	
	void _UpdateUI()
	{
		// The enum value doubles as an index into selector, and the buy cases parent their button
		// under selector.Objs at the same index, so enum order and selector child order must
		// match.
		selector.Select((int)popupData.popupType);
		SetPopupMsg(popupData.infoText);

		// NONE means keep the popup's own back-button behaviour, and only other values override
		// it.
		if (popupData.AndroidBackType != BackProcessType.NONE)
			AndroidBackType = popupData.AndroidBackType;

		switch (popupData.popupType)
		{
		case DefsEnum.InfoPopupType.OK:
			labelTitle.text = Localization.Get("Label_Info");
			break;

		case DefsEnum.InfoPopupType.YES_NO:
			{
				labelTitle.text = Localization.Get("Label_Info");

				// btn1Text may be unassigned in the prefab, hence the guard; a custom label
				// replaces the default OK text.
				if (btn1Text != null)
				{
					if (popupData.btn1CustomText != null)
						btn1Text.text = popupData.btn1CustomText;
					else
						btn1Text.text = Localization.Get("LABEL_OK");
				}

			}
			break;

		case DefsEnum.InfoPopupType.YES_NO_CANCEL:
			{
				labelTitle.text = Localization.Get("Label_Info");
			}
			break;

		case DefsEnum.InfoPopupType.BUY:
			{
				labelTitle.text = Localization.Get("Buy");
				// OnCloseEnd clears this field, so it is null at the start of each open and the
				// setup below runs once per open; a repeated _UpdateUI only reprices and
				// reactivates the button.
				if (loadedNewBuyButton == null)
				{
					loadedNewBuyButton = (MafiaNewBuyButton)Instantiate(prefabNewBuyButton);
					PluginUtil.AttachGameObject(loadedNewBuyButton.transform, selector.Objs[(int)popupData.popupType].transform);
					loadedNewBuyButton.callBack = this.OnButton1Click;
				}
				// args[0] must be a boxed CURRENCY_TYPE and args[1] a boxed uint, as
				// MakePurchaseInfo builds them; a boxed int would throw on unboxing.
				loadedNewBuyButton.SetPrice((DefsShop.CURRENCY_TYPE)popupData.args[0], (uint)popupData.args[1]);
				loadedNewBuyButton.gameObject.SetActive(true);
			}
			break;

		case DefsEnum.InfoPopupType.BUY_BY_GEM:
			{
				labelTitle.text = Localization.Get("Buy");
				if (loadedNewBuyButton == null)
				{
					loadedNewBuyButton = (MafiaNewBuyButton)Instantiate(prefabNewBuyButton);
					PluginUtil.AttachGameObject(loadedNewBuyButton.transform, selector.Objs[(int)popupData.popupType].transform);
					loadedNewBuyButton.callBack = this.OnButton1Click;
					loadedNewBuyButton.SetSkipEnough(true);
				}
				// For this type, args[0] and args[1] are the currency paid and its amount. args[2]
				// and args[3] are the currency gained and the amount gained, and only
				// OnButton1Click reads them.
				loadedNewBuyButton.SetPrice((DefsShop.CURRENCY_TYPE)popupData.args[0], (uint)popupData.args[1]);
			}
			break;

		case DefsEnum.InfoPopupType.LevelUp:
			{
				labelTitle.text = Localization.Get("LevelUp");
				if (loadedNewBuyButton == null)
				{
					loadedNewBuyButton = (MafiaNewBuyButton)Instantiate(prefabNewBuyButton);
					PluginUtil.AttachGameObject(loadedNewBuyButton.transform, selector.Objs[(int)popupData.popupType].transform);
					loadedNewBuyButton.callBack = this.OnButton1Click;
					// Copies the title set just above, so this must stay after the title
					// assignment.
					loadedNewBuyButton.labelDesc.text = labelTitle.text;
				}
				loadedNewBuyButton.SetPrice((DefsShop.CURRENCY_TYPE)popupData.args[0], (uint)popupData.args[1]);
			}
			break;

		case DefsEnum.InfoPopupType.USE_CURRENCY:
			{
				// The title comes from args[2] and the button description from args[3], as laid
				// out by MakeCurrencyUseInfo; a non-string in either slot gives null.
				labelTitle.text = popupData.args[2] as string;
				if (loadedNewBuyButton == null)
				{
					loadedNewBuyButton = (MafiaNewBuyButton)Instantiate(prefabNewBuyButton);
					PluginUtil.AttachGameObject(loadedNewBuyButton.transform, selector.Objs[(int)popupData.popupType].transform);
					loadedNewBuyButton.callBack = this.OnButton1Click;
					// callBackStart is set to Close, so the button can close the popup at its
					// start step, separately from the click callback.
					loadedNewBuyButton.callBackStart = this.Close;
					loadedNewBuyButton.labelDesc.text = popupData.args[3] as string;
				}
				loadedNewBuyButton.SetPrice((DefsShop.CURRENCY_TYPE)popupData.args[0], (uint)popupData.args[1]);
				loadedNewBuyButton.gameObject.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// Handles a currency shortfall. DM and FP get a simple warning popup, gold gets an offer to
	/// exchange gems for it, gems open the cash shop, and any other type shows a plain OK notice.
	/// callBackOpen and callBackClose are used only for gems, and callBack only reaches the gold
	/// exchange.
	/// </summary>
	public static void NotEnoughCurrency(DefsShop.CURRENCY_TYPE currencyType, uint price, System.Action callBack, System.Action callBackOpen, System.Action callBackClose)
	{
		if(currencyType == DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM)
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Notification_NotEnoughDM"), SimpleInfoPopupData.SimpleInfoType.Warning);
		else if(currencyType == DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD)
		{
			uint notEnoughAmountGold = price - Singleton<LocalUserData>.Instance.user_gold;
			// Rounds the gem cost up so the exchange covers the whole shortfall: with a ratio of
			// 100, a shortfall of 250 gold gives (249 / 100) + 1 = 3 gems, and exactly 200 gives
			// 2.
			uint notEnoughAmountGem = (notEnoughAmountGold - 1) / Singleton<GlobalValue>.Instance.gem_gold_exchange_ratio + 1;
			// The exchange popup pays gems and receives gold; its args end with the gold
			// shortfall, which OnButton1Click sends as the exchange amount.
			PopupManager.Open<InfoPopup>(InfoPopupData.MakeCurrencyExchangeInfo(DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM, (uint)notEnoughAmountGem, DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD, (uint)notEnoughAmountGold, Localization.Format("Info_Msg_Quick_Exchange_GOLD", notEnoughAmountGold, notEnoughAmountGem), callBack));
		}
		else if(currencyType == DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM)
			PopupManager.InfoCashShop_Cash(callBackOpen, callBackClose);
		else if(currencyType == DefsShop.CURRENCY_TYPE.PRICE_TYPE_FP)
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Notification_NotEnoughFP"), SimpleInfoPopupData.SimpleInfoType.Warning);
		else
			PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, Localization.Get("Label_Lock_Buy_Gem"), (System.Action)null));
	}

	/// <summary>
	/// Close runs first, so any popup opened by the callback or by NotEnoughCurrency appears after
	/// this one starts closing.
	/// </summary>
	public void OnButton1Click()
	{
		Close();
		if (popupData.popupType == DefsEnum.InfoPopupType.BUY || popupData.popupType == DefsEnum.InfoPopupType.LevelUp)
		{
			// During a tutorial the affordability check is skipped and the callback runs directly.
			// When funds are short, btn1CallBack is handed on so the gold exchange can run it
			// later, and the return keeps it from running now.
			if (!Singleton<TutorialManager>.Instance.isPlaying)
			{
				if (!loadedNewBuyButton.IsEnough)
				{
					InfoPopup.NotEnoughCurrency(loadedNewBuyButton.CurrencyType, loadedNewBuyButton.Price, popupData.btn1CallBack, null, null);
					return;
				}
			}
		}
		else if(popupData.popupType == DefsEnum.InfoPopupType.BUY_BY_GEM)
		{
			if(loadedNewBuyButton.IsEnough == false)
			{
				loadedNewBuyButton.ShowCashShop();
			}
			else
			{
				Singleton<CEO>.Instance.ShowLoadingIndicator(true);
			
				// args[2] is the currency gained and args[3] the amount to obtain, as set by
				// MakeCurrencyExchangeInfo. The request type code is 1 for DM and 2 for GOLD.
				DefsShop.CURRENCY_TYPE needType = (DefsShop.CURRENCY_TYPE)popupData.args[2];
				if(needType == DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM)
				{
					WAS_MOENY_QUICK_EXCHANGE req = new WAS_MOENY_QUICK_EXCHANGE();
					req.reqData.type = 1;
					req.reqData.amount = (uint)popupData.args[3];
					// btn1CallBack runs only from the success response. The return after this
					// block keeps the shared callback call at the end of the method from also
					// running.
					req.resWasDataSuccessFn += delegate(WASPacketBase _packet) { WaitForQuickExchange(); };
					req.Send();
				}
				else if(needType == DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD)
				{
					WAS_MOENY_QUICK_EXCHANGE req = new WAS_MOENY_QUICK_EXCHANGE();
					req.reqData.type = 2;
					req.reqData.amount = (uint)popupData.args[3];
					req.resWasDataSuccessFn += delegate(WASPacketBase _packet) { WaitForQuickExchange(); };
					req.Send();
				}
				else
					Singleton<CEO>.Instance.ShowLoadingIndicator(false);
			}
			return;
		}

		if(popupData.btn1CallBack != null)
			popupData.btn1CallBack();
	}

	/// <summary>
	/// Unlike button 1, the callback here runs before Close.
	/// </summary>
	public void OnButton2Click()
	{
		if (popupData.btn2CallBack != null)
			popupData.btn2CallBack();
		
		Close();
	}

	/// <summary>
	/// Closing counts as confirming only for OK popups; every other type closes without running any
	/// callback. The back button also routes here.
	/// </summary>
	public void OnClickClose()
	{
		Close();
		if (popupData.popupType == DefsEnum.InfoPopupType.OK)
		{
			if (popupData.btn1CallBack != null)
				popupData.btn1CallBack();
		}
	}

	void WaitForQuickExchange()
	{
		// Announces the changed user data before running the caller's callback.
		RadioStation.UserDataUpdated();
		if(popupData.btn1CallBack != null)
			popupData.btn1CallBack();
	}

	public override void OnCloseEnd()
	{
		base.OnCloseEnd();

		// Destroying and clearing the button here lets _UpdateUI build a fresh one under the
		// correct selector child on the next open.
		if (loadedNewBuyButton != null)
		{
			GameObject.Destroy(loadedNewBuyButton.gameObject);
			loadedNewBuyButton = null;
		}
	}

	public override void OnEventCustomBackBtn()
	{
		base.OnEventCustomBackBtn();

		OnClickClose();
	}
}


/// <summary>
/// Carries everything one InfoPopup shows. What args holds depends on popupType: {currency, price}
/// for BUY and LevelUp, {currency, price, title, button text} for USE_CURRENCY, and {paid currency,
/// price, gained currency, amount} for BUY_BY_GEM.
/// </summary>
public class InfoPopupData
{
	public DefsEnum.InfoPopupType popupType = DefsEnum.InfoPopupType.NONE;

	public string infoText;
	public string btn1CustomText = null;
	public string customKey = null;
	public System.Action btn1CallBack;
	public System.Action btn2CallBack;

	public object[] args;

	/// <summary>
	/// NONE leaves the popup's own back-button setting unchanged.
	/// </summary>
	public BackProcessType AndroidBackType = BackProcessType.NONE;

	public InfoPopupData() { }

	public InfoPopupData(DefsEnum.InfoPopupType type, string desc, object[] argument, System.Action callback1 = null)
	{
		this.popupType = type;
		this.infoText = desc;
		this.btn1CallBack = callback1;
		this.args = argument;
	}

	public InfoPopupData(DefsEnum.InfoPopupType type, string desc, System.Action callback1 = null, System.Action callback2 = null)
	{
		this.popupType = type;
		this.infoText = desc;
		this.btn1CallBack = callback1;
		this.btn2CallBack = callback2;
	}
	
	/// <summary>
	/// Same as the two-callback constructor, but also sets customKey, which the Key property
	/// exposes.
	/// </summary>
	public InfoPopupData (string key, DefsEnum.InfoPopupType type, string desc, System.Action callback1 = null, System.Action callback2 = null)
	{
		this.customKey = key;
		this.popupType = type;
		this.infoText = desc;
		this.btn1CallBack = callback1;
		this.btn2CallBack = callback2;
	}

	/// <summary>
	/// infoText is built by DefsString.BuyString from the description, currency and price, while
	/// args carries the currency and price for the price button.
	/// </summary>
	public static InfoPopupData MakePurchaseInfo(DefsShop.CURRENCY_TYPE buyType, uint price, string desc, System.Action callback1)
	{
		InfoPopupData data = new InfoPopupData();
		data.popupType = DefsEnum.InfoPopupType.BUY;
		data.infoText = DefsString.BuyString(desc, buyType, price);
		data.btn1CallBack = callback1;
		data.args = new object[] {buyType, price};
		return data;
	}

	public static InfoPopupData MakeCurrencyUseInfo(DefsShop.CURRENCY_TYPE buyType, uint price, string desc, string title, string button, System.Action callback1)
	{
		InfoPopupData data = new InfoPopupData();
		data.popupType = DefsEnum.InfoPopupType.USE_CURRENCY;
		data.infoText = desc;
		data.btn1CallBack = callback1;
		data.args = new object[] {buyType, price, title, button};
		return data;
	}

	public static InfoPopupData MakeCurrencyExchangeInfo(DefsShop.CURRENCY_TYPE buyType, uint price, DefsShop.CURRENCY_TYPE destType, uint needAmount, string desc, System.Action callback1)
	{
		InfoPopupData data = new InfoPopupData();
		data.popupType = DefsEnum.InfoPopupType.BUY_BY_GEM;
		data.infoText = desc;
		data.btn1CallBack = callback1;
		data.args = new object[] {buyType, price, destType, needAmount};
		return data;
	}
}
