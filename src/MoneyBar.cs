/*
 * Top bar that shows the user's gold, dirty money, gem and family point counts, and sends its
 * buttons to shops, popups and scenes. On enable it fills each label without animation and
 * subscribes to the RadioStation update events, which pass whether to animate; OnDisable removes
 * the same handlers. Lock and unlock events set a flag that makes the navigation handlers return
 * early, while the labels keep updating.
 */
using UnityEngine;

public class MoneyBar : MonoBehaviour
{
    public UILabelAnimation goldLabel;
    public UILabelAnimation dirtyGoldLabel;
	public UILabelAnimation gemLabel;
	public UILabelAnimation familyPointLabel;
    public MoneyBarMenu moneyBarMenu;

    /// <summary>
    /// Set by the lock event and cleared by the unlock event; while it is true, the navigation
    /// buttons do nothing.
    /// </summary>
    bool locked = false;

	//---------------------------------------------------

	void OnEnable()
	{
        // Fills the labels without animation so the bar shows current amounts before any update
        // event arrives.
        UpdateGold(false);
        UpdateDirtyMoney(false);
		UpdateGem(false);
		UpdateFamilyPoint(false);

        RadioStation.OnGoldUpdated += UpdateGold;
        RadioStation.OnDirtyMoneyUpdated += UpdateDirtyMoney;
		RadioStation.OnCashUpdated += UpdateGem;
		RadioStation.OnFamilyPointUpdated += UpdateFamilyPoint;

        RadioStation.OnLockMoneyBar += LockMoneyBar;
        RadioStation.OnUnLockMoneyBar += UnLockMoneyBar;
	}

	void OnDisable()
	{
        // Must mirror the subscriptions in OnEnable, or a disabled bar would go on receiving
        // events.
        RadioStation.OnGoldUpdated -= UpdateGold;
        RadioStation.OnDirtyMoneyUpdated -= UpdateDirtyMoney;
		RadioStation.OnCashUpdated -= UpdateGem;
		RadioStation.OnFamilyPointUpdated -= UpdateFamilyPoint;

        RadioStation.OnLockMoneyBar -= LockMoneyBar;
        RadioStation.OnUnLockMoneyBar -= UnLockMoneyBar;
	}

	/// <summary>
	/// Editor context-menu action that refreshes the gold label with animation.
	/// </summary>
	[ContextMenu("Test Currency")]
	public void TestCurrency()
	{
        UpdateGold(true);
    }

	public void UpdateGold(bool useAnimation)
	{
        // Reads the current gold from LocalUserData on each call and passes the animation flag on
        // to the label.
        goldLabel.SetValue(Singleton.Singleton<LocalUserData>.Instance.user_gold, useAnimation, null);
	}

	public void UpdateDirtyMoney(bool useAnimation)
	{
		dirtyGoldLabel.SetValue(Singleton.Singleton<LocalUserData>.Instance.user_dm, useAnimation, null);
	}

	public void UpdateGem(bool useAnimation)
	{
		gemLabel.SetValue(Singleton.Singleton<LocalUserData>.Instance.user_gem, useAnimation, null);
	}

	public void UpdateFamilyPoint(bool useAnimation)
	{
		familyPointLabel.SetValue( Singleton.Singleton<LocalUserData>.Instance.family_point, useAnimation, null );
	}

    void LockMoneyBar()
    {
        locked = true;
    }

    void UnLockMoneyBar()
    {
        locked = false;
    }

    public void CashShop_Gem()
    {
        if (locked)
            return;

        // Switches to the shop zone on the gem shop type; CashShop_Gold does the same with the
        // gold type.
        Singleton.Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Shop, null, DefsShop.CASH_SHOP_TYPE.master_shop_gem);
    }

	public void CashShop_Gold()
	{
        if (locked)
            return;

		Singleton.Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Shop, null, DefsShop.CASH_SHOP_TYPE.master_shop_gold);
	}

	public void OpenOptionUI()
	{
		// The lock only blocks opening the popup; the guide flag is still cleared and OptionUpdate
		// is still broadcast.
		if (!locked)
		{
			// Toggles moneyBarMenu before opening the popup, as the league, mail and theme buttons
			// also do.
			moneyBarMenu.OnToggleMenu();
			PopupManager.Open<OptionPopup>(DefsEnum.OptionPopupType.Agit, null, null, true);
		}

		MafiaPlayerPrefs.SetBool("AvailableOptionGuide", false);
		RadioStation.OptionUpdate();
	}

	public void OpenLeaguePopup()
	{
		if (locked)
			return;

        moneyBarMenu.OnToggleMenu();
        PopupManager.Open<LeaguePopup>(null, null, null, true);
	}

	public void OpenMailPopup()
	{
		if (locked)
			return;

        moneyBarMenu.OnToggleMenu();
		PopupManager.Open<MailPopup>(null, null, null, true);
	}

    public void OpenThemePopup()
    {
        if (locked)
            return;

        moneyBarMenu.OnToggleMenu();
        PopupManager.Open<ThemePopup>(null, null, null, true);
    }

	public void OpenProfileUI()
	{
		if (locked)
			return;
			
		// Opens the profile of the local account, without toggling the menu.
		PopupManager.Open<UserProfilePopup>(
				Singleton.Singleton<LocalUserData>.Instance.account_idx,
				null, null, true);
	}

	public void OpenDailyReward()
	{
		if (locked)
			return;

		PopupManager.Open<DailyRewardPopup>(null, null, null, true);
	}

    public void OnMemberCollectionPopup()
    {
        if (locked)
            return;

        Singleton.Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.MemberCollection, null, null);
    }


	public void OnCBTSurvey()
	{
        if (locked)
            return;

        // At level 5 or higher the survey page opens in the browser; lower levels get a localized
        // notice with only an OK button.
        if (Singleton.Singleton<LocalUserData>.Instance.user_level >= 5)
        {
            Application.OpenURL("https://survey.example/cbt-form");
        }
        else
        {
            PopupManager.Open<InfoPopup>(
                new InfoPopupData(
                    DefsEnum.InfoPopupType.OK,
                    Localization.Get("Label_Survey_No")
                ), null, null, true);
        }
    }

	public void Back()
	{
        if (locked)
            return;

		// Broadcasts a back request through RadioStation instead of closing anything itself.
		RadioStation.PopupBack();
	}
}
