/*
 * Drives a buy button that shows a price with a currency icon, checks the local user's balance and
 * routes clicks. Every price setter leads into _SetPrice, which stores the type and price and then
 * calls _UpdateButton. That method shows either the free label or a formatted number with an icon,
 * then recolors the price through _UpdatePriceColor. The same recolor runs whenever RadioStation
 * raises OnCurrencyUpdated while the component is enabled. On click, CallBack invokes callBack
 * directly when the balance covers the price or the check is skipped; otherwise it hands the
 * callbacks to the not-enough-currency popup.
 */
using UnityEngine;
using System;

[RequireComponent (typeof(UISprite), typeof(UIButton))]
public class MafiaNewBuyButton : MonoBehaviour
{
	public UITexture currencyIcon;
	public UILabel priceLabel;
	public UILabel labelDesc;

	/// <summary>
	/// Invoked by CallBack when the price is affordable or the check is skipped, and also passed to
	/// the not-enough popup together with callBackStart and callBackEnd.
	/// </summary>
	public Action callBack;
	/// <summary>
	/// Invoked only by CallBackDisable, and only when set.
	/// </summary>
	public System.Action callBackDisable = null;

	public System.Action callBackStart = null;
	public System.Action callBackEnd = null;

	private UIButton button;

	private DefsShop.CURRENCY_TYPE _type;
	private uint _price;

	private bool _skipEnoughCheck = false;

	/// <summary>
	/// Captured once in _Init from the label as set up in the scene, so the normal look can be
	/// restored after the not-enough color.
	/// </summary>
	private Color _priceColor;
	private Color _priceEffectColor;

	private bool _initialized = false;

	public uint Price { get { return _price; } }

	public DefsShop.CURRENCY_TYPE CurrencyType { get { return _type; } }

	/// <summary>
	/// Asks LocalUserData through IsEnoughPrice on every read, so it reflects the current balance
	/// rather than a cached result.
	/// </summary>
	public bool IsEnough { get { return IsEnoughPrice(_type, _price); } }
	public bool SkipEnoughCheck { get { return _skipEnoughCheck; } }

	public bool IsEnabled
	{
		get
		{
			// The button is looked up lazily because this can run before Awake has cached it;
			// without a UIButton the getter reports false and the setter does nothing.
			if(button == null)
			{
				button = GetComponent<UIButton> ();
			}
			
			if(button == null)
			{
				return false;
			}

			return button.isEnabled;
		}
		set
		{
			if(button == null)
			{
				button = GetComponent<UIButton> ();
			}
			
			if(button == null)
			{
				return;
			}

			button.isEnabled = value;

			// Grays the icon while disabled, then rebuilds the label so the price color is applied
			// again once enabled.
			currencyIcon.SetGrayScale(!value);

			_UpdateButton ();
		}
	}

	void Awake()
	{
		_Init ();
	}

	void OnEnable()
	{
		// Subscribed only while enabled and removed in OnDisable, so a disabled or destroyed
		// button is not recolored on currency changes.
		RadioStation.OnCurrencyUpdated += _UpdatePriceColor;
	}

	void OnDisable()
	{
		RadioStation.OnCurrencyUpdated -= _UpdatePriceColor;
	}

	/// <summary>
	/// Runs once: caches the button, forces it enabled and records the label's starting colors;
	/// later calls return at once.
	/// </summary>
	private void _Init() { if (!_initialized) { button = GetComponent<UIButton> (); button.isEnabled = true; _priceColor = priceLabel.color; _priceEffectColor = priceLabel.effectColor; _initialized = true; }
	}

	private void _UpdateButton()
	{
		_Init();

		// _price is unsigned, so this is the zero-price case; it and a running tutorial both hide
		// the icon and show the localized free text.
		if(_price <= 0 || Singleton<TutorialManager>.Instance.isPlaying)
		{
			currencyIcon.gameObject.SetActive(false);
			priceLabel.text = Localization.Get("Label_This_Free");
		}
		else
		{
			SetPriceLabel ();
			_UpdateCurrencyIcon();
		}

		// A disabled button keeps its current color; only an enabled one is checked against the
		// balance.
		if(IsEnabled)
		{
			_UpdatePriceColor();
		}
	}

	protected virtual void SetPriceLabel()
	{
		// N0 groups thousands with no decimals, e.g. 12345 becomes "12,345" in an English culture;
		// subclasses can override the format.
		priceLabel.text = _price.ToString("N0");
	}

	private void _UpdatePriceColor()
	{
		if(IsEnabled == false)
			return;

		// Family point prices never get the not-enough color; every other unaffordable type does,
		// including KRW and USD, which IsEnoughPrice never reports as affordable.
		if(IsEnough == false && CurrencyType != DefsShop.CURRENCY_TYPE.PRICE_TYPE_FP)
		{
			priceLabel.color = Singleton<ItemManager>.Instance.notEnoughColor;
		}
		else
		{
			priceLabel.color = _priceColor;
			priceLabel.effectColor = _priceEffectColor;
		}
	}

	private void _UpdateCurrencyIcon()
	{
		currencyIcon.gameObject.SetActive(true);
		// Wildcards pass the gun grade as the icon sub id, while KRW and USD pass 2 and 1; an
		// unlisted type leaves the previous texture showing.
		switch(_type)
		{
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM:
			currencyIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.GEM, 0);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD:
			currencyIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.GOLD, 0);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM:
			currencyIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.DM, 0);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_FP:
			currencyIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.FAMILY_POINT, 0);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_KRW:
			currencyIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.CURRENCY, 2);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_USD:
			currencyIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.CURRENCY, 1);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_COMMON:
			currencyIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.WILD_CARD, (uint)GunGrade.Common);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_EPIC:
			currencyIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.WILD_CARD, (uint)GunGrade.Epic);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_RARE:
			currencyIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.WILD_CARD, (uint)GunGrade.Rare);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_LEGENDARY:
			currencyIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.WILD_CARD, (uint)GunGrade.Legendary);
			break;
		}
	}

	private void _SetPrice(DefsShop.CURRENCY_TYPE type, uint price)
	{
		_type = type;
		_price = price;

		_UpdateButton();
	}

	public void SetCash(uint price)
	{
		_SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM, price);
	}

	public void SetGold(uint price)
	{
		_SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD, price);
	}

	public void SetDirtyMoney(uint price)
	{
		_SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM, price);
	}

	public void SetFamilyPoint(uint price)
	{
		_SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_FP, price);
	}

	/// <summary>
	/// Any grade other than the four listed leaves the type and price unchanged.
	/// </summary>
	public void SetGunWildCard(GunGrade grade, uint price)
	{
		if(grade == GunGrade.Common)
		{
			_SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_COMMON, price);
		}
		else if(grade == GunGrade.Rare)
		{
			_SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_RARE, price);
		}
		else if(grade == GunGrade.Epic)
		{
			_SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_EPIC, price);
		}
		else if(grade == GunGrade.Legendary)
		{
			_SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_LEGENDARY, price);
		}
	}

	/// <summary>
	/// Only DM, gold and gem map to a currency; any other reward type logs an error and leaves the
	/// button as it was.
	/// </summary>
	public void SetPrice(DefsReward.RewardType rewardType, uint price)
	{
		switch(rewardType)
		{
			case DefsReward.RewardType.DM:
				SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM, price);
				break;
			case DefsReward.RewardType.GOLD:
				SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD, price);
				break;
			case DefsReward.RewardType.GEM:
				SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM, price);
				break;
			default:
				MafiaDebug.Debug.LogErrorFormat("MafiaNewBuyButton - SetPrice Invalid Type : {0}", rewardType);
				break;
		}
	}

	public void SetPrice(DefsShop.CURRENCY_TYPE type, uint price )
	{
		_SetPrice(type, price);
	}

	/// <summary>
	/// Writes the text verbatim without touching _price; _type changes only when the icon is shown,
	/// and the price color is not refreshed.
	/// </summary>
	public void SetForcePriceText(string text,bool showPriceIcon,DefsShop.CURRENCY_TYPE iconType = DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD)
	{
		priceLabel.text = text;
		if(showPriceIcon)
		{
			_type = iconType;
			_UpdateCurrencyIcon();
		}
		else
		{
			currencyIcon.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sets type, price and icon but bypasses _UpdateButton, so a zero price keeps the given label
	/// and the price color is not recalculated.
	/// </summary>
	public void SetPrice(DefsShop.CURRENCY_TYPE type, uint price, string label)
	{
		_type = type;
		_price = price;

		_UpdateCurrencyIcon();

		priceLabel.text = label;
	}

	public void CallBack()
	{
		// Example: with a gold price of 500 and 300 gold, IsEnough is false, so unless
		// SetSkipEnough(true) was called, the popup opens instead of callBack.
		if(IsEnough || SkipEnoughCheck)
		{
			if(null != callBack)
			{
				callBack();
			}
		}
		else
		{
			InfoPopup.NotEnoughCurrency(_type, _price, callBack, callBackStart, callBackEnd);
		}
	}

	public void SetSkipEnough(bool check)
	{
		_skipEnoughCheck = check;
		return;
	}

	public void CallBackDisable()
	{
		if(null != callBackDisable)
		{
			callBackDisable();
		}
	}

	/// <summary>
	/// Opens the gem or gold shop for those types; DM and all other types do nothing.
	/// </summary>
	public void ShowCashShop()
	{
		switch(_type)
		{
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM:
			PopupManager.InfoCashShop_Cash(null, null);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD:
			PopupManager.InfoCashShop_Gold();
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM:
			break;
		}
	}

	/// <summary>
	/// Returns false for every type not listed, including PRICE_TYPE_KRW and PRICE_TYPE_USD, so
	/// such prices never count as affordable.
	/// </summary>
	public static bool IsEnoughPrice(DefsShop.CURRENCY_TYPE type, uint price)
	{
		switch(type)
		{
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM:
			return Singleton<LocalUserData>.Instance.IsEnoughGem(price);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD:
			return Singleton<LocalUserData>.Instance.IsEnoughGold(price);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM:
			return Singleton<LocalUserData>.Instance.IsEnoughDM(price);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_FP:
			return Singleton<LocalUserData>.Instance.IsEnoughFP(price);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_COMMON:
			return Singleton<LocalUserData>.Instance.IsEnoughWildCard(GunGrade.Common, price);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_EPIC:
			return Singleton<LocalUserData>.Instance.IsEnoughWildCard(GunGrade.Epic, price);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_RARE:
			return Singleton<LocalUserData>.Instance.IsEnoughWildCard(GunGrade.Rare, price);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_LEGENDARY:
			return Singleton<LocalUserData>.Instance.IsEnoughWildCard(GunGrade.Legendary, price);
		}

		return false;
	}
}
