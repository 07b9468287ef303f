/*
 * Shows a challenge that can be entered: its name, its description, and either a free-play count
 * or a price with its currency icon. UpdateUI picks a disable reason by checking, in order,
 * league, try count, level, the start/end window and whether another challenge is being played;
 * the first match wins. An enabled view opens the entry popup on click, while a disabled view is
 * grayed out and explains its reason on click. A challenge that has not started yet schedules
 * UpdateSelf for its start time, and disabling the component cancels that call.
 */
using System;
using Singleton;
using UnityEngine;

public class ChallengeReadyStatus : ChallengeModeStatus
{
	public UIDisableLabel labelModeName;

	public UIDisableLabel labelModeDesc;

	public UIDisableLabel labelPrice;

	public UIDisableLabel labelFree;

	public UITexture texturePriceType;

	public UISprite descBackground;

	public UISprite infoButtonSprite;

	/// <summary>
	/// Reason set by the last UpdateUI. The disabled-click handler reads this field at click time,
	/// not when it was registered.
	/// </summary>
	private ChallengeDisableType _disableType;

	private void OnDisable()
	{
		base.CancelInvoke("UpdateSelf");
	}

	public override void UpdateUI(MasterData.WASObject_ChellengeInfo info)
	{
		this.cut = info;
		this._disableType = ChallengeDisableType.None;
		// The league master id is compared with the required minimum league directly as numbers.
		if (Singleton<LocalUserData>.Instance.league.league_master_id < info.RequireMinLeague)
		{
			this._disableType = ChallengeDisableType.Low_League;
		}
		else if (info.limit_count < info.count)
		{
			// Reached only when count is greater than limit_count.
			this._disableType = ChallengeDisableType.Limit_Try;
		}
		else if (Singleton<LocalUserData>.Instance.user_level < info.RequireLevel)
		{
			this._disableType = ChallengeDisableType.Low_Level;
		}
		else
		{
			// Both spans are measured from the server clock: a positive start span means not
			// started, and a negative end span means ended. For example, a start 30 seconds ahead
			// gives Notyet and runs UpdateSelf in 30 seconds.
			TimeSpan timeSpan = info.start_datetime - Util.GetServerTime();
			TimeSpan timeSpan2 = info.end_datetime - Util.GetServerTime();
			if (0.0 < timeSpan.TotalSeconds)
			{
				this._disableType = ChallengeDisableType.Notyet;
				base.Invoke("UpdateSelf", (float)timeSpan.TotalSeconds);
			}
			else if (0.0 > timeSpan2.TotalSeconds)
			{
				this._disableType = ChallengeDisableType.AreadyEnd;
			}
			else
			{
				// Any challenge LocalUserData reports as currently being played blocks entry here.
				MasterData.WASObject_ChellengeInfo playingChallengeInfo = Singleton<LocalUserData>.Instance.GetPlayingChallengeInfo();
				if (playingChallengeInfo != null)
				{
					this._disableType = ChallengeDisableType.Joined_Other;
				}
			}
		}
		if (this._disableType == ChallengeDisableType.None)
		{
			// _UpdateReady fills the texts in both states; only the graying and the click handling
			// differ.
			this._UpdateReady(this.cut);
			this.labelFree.SetDisable(false);
			this.labelPrice.SetDisable(false);
			if (this.labelModeName != null)
			{
				this.labelModeName.SetDisable(false);
			}
			this.labelModeDesc.SetDisable(false);
			this.texturePriceType.SetGrayScale(false);
			this.descBackground.GrayScale(false);
			this.clickButton.isEnabled = true;
			// Handlers are cleared before adding, here and for onDisableClick below, so repeated
			// UpdateUI calls do not stack them.
			this.clickButton.onClick.Clear();
			this.clickButton.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OpenInfoPopup)));
		}
		else
		{
			this._UpdateReady(this.cut);
			this.labelFree.SetDisable(true);
			this.labelPrice.SetDisable(true);
			if (this.labelModeName != null)
			{
				this.labelModeName.SetDisable(true);
			}
			this.labelModeDesc.SetDisable(true);
			this.texturePriceType.SetGrayScale(true);
			this.descBackground.GrayScale(true);
			this.clickButton.isEnabled = false;
			this.clickButton.onDisableClick.Clear();
			this.clickButton.onDisableClick.Add(new EventDelegate(delegate
			{
				ChallengeReadyStatus.ShowDisableInfo(this._disableType, this.cut);
			}));
		}
		// The info button stays in color in both states.
		if (this.infoButtonSprite != null)
		{
			this.infoButtonSprite.GrayScale(false);
		}
	}

	private void _UpdateReady(MasterData.WASObject_ChellengeInfo info)
	{
		if (info != null)
		{
			if (info.IsEvent)
			{
				MasterData.MasterChallengeEvent masterChallengeEvent = MasterTable.Instance.GetMasterChallengeEvent(info.challenge_master_id);
				if (this.labelModeName != null)
				{
					this.labelModeName.Label.text = Localization.Get(masterChallengeEvent.Name);
				}
				this.labelModeDesc.Label.text = Localization.Get(masterChallengeEvent.Desc);
				// A positive free_count shows the free label instead of the price; the price label
				// and its icon appear only at zero.
				if (0u < info.free_count)
				{
					this.labelPrice.gameObject.SetActive(false);
					this.labelFree.gameObject.SetActive(true);
					this.labelFree.Label.text = Localization.Format("Label_Free_Count", new object[]
					{
						info.free_count.ToString("N0")
					});
				}
				else
				{
					this.labelPrice.gameObject.SetActive(true);
					this.labelFree.gameObject.SetActive(false);
					this._UpdatePriceIcon(masterChallengeEvent.PriceType);
					this.labelPrice.Label.text = masterChallengeEvent.Price.ToString("N0");
				}
			}
			else
			{
				MasterData.MasterChallengeNormal masterChallengeNormal = MasterTable.Instance.GetMasterChallengeNormal(info.challenge_master_id);
				this.labelModeName.Label.text = Localization.Get(masterChallengeNormal.Name);
				this.labelModeDesc.Label.text = Localization.Get(masterChallengeNormal.Desc);
				if (0u < info.free_count)
				{
					this.labelPrice.gameObject.SetActive(false);
					this.labelFree.gameObject.SetActive(true);
					this.labelFree.Label.text = Localization.Format("Label_Free_Count", new object[]
					{
						info.free_count.ToString("N0")
					});
				}
				else
				{
					this.labelPrice.gameObject.SetActive(true);
					this.labelFree.gameObject.SetActive(false);
					this._UpdatePriceIcon(masterChallengeNormal.PriceType);
					this.labelPrice.Label.text = masterChallengeNormal.Price.ToString("N0");
				}
			}
		}
	}

	private void _UpdatePriceIcon(uint priceType)
	{
		// The master's numeric price type is cast to the shop currency enum. A value matching no
		// case leaves the previous icon in place.
		switch ((DefsShop.CURRENCY_TYPE)priceType)
		{
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM:
			this.texturePriceType.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.GEM, 0u);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD:
			this.texturePriceType.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.GOLD, 0u);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM:
			this.texturePriceType.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.DM, 0u);
			break;
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_FP:
			this.texturePriceType.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.FAMILY_POINT, 0u);
			break;
		}
	}

	/// <summary>
	/// Called by name through Invoke and CancelInvoke, so renaming it breaks the scheduled refresh.
	/// It re-reads the challenge from LocalUserData by index and reruns UpdateUI.
	/// </summary>
	public void UpdateSelf()
	{
		if (this.cut != null)
		{
			MasterData.WASObject_ChellengeInfo challengeInfo = Singleton<LocalUserData>.Instance.GetChallengeInfo(this.cut.challenge_idx);
			this.UpdateUI(challengeInfo);
		}
	}

	public void OpenInfoPopup()
	{
		PopupManager.Open<ChallengeEnterPopup>(this.cut.challenge_idx, null, null, true);
	}

	/// <summary>
	/// Static, so other code can show the same messages. Low_Level puts the required level into its
	/// message; None and unlisted values show nothing.
	/// </summary>
	public static void ShowDisableInfo(ChallengeDisableType type, MasterData.WASObject_ChellengeInfo info)
	{
		switch (type)
		{
		case ChallengeDisableType.Low_League:
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("CODE_LOW_LEAGUE"), SimpleInfoPopupData.SimpleInfoType.Warning);
			return;
		case ChallengeDisableType.Limit_Try:
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("CODE_LIMIT_TRY"), SimpleInfoPopupData.SimpleInfoType.Warning);
			return;
		case ChallengeDisableType.Low_Level:
			SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Label_Sponsor_Battle_Lock", new object[]
			{
				info.RequireLevel
			}), SimpleInfoPopupData.SimpleInfoType.Warning);
			return;
		case ChallengeDisableType.Notyet:
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("CODE_NOT_OPEN_YET"), SimpleInfoPopupData.SimpleInfoType.Warning);
			return;
		case ChallengeDisableType.AreadyEnd:
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("CODE_ALREADY_ENDED"), SimpleInfoPopupData.SimpleInfoType.Warning);
			return;
		case ChallengeDisableType.Joined_Other:
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("CODE_ALREADY_JOINED"), SimpleInfoPopupData.SimpleInfoType.Warning);
			return;
		default:
			return;
		}
	}
}
