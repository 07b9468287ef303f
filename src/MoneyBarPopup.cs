/*
 * Shows a currency bar popup that chooses which pivots to show from the flag combination in
 * MoneyBarPopupData.barType, and lays them out. OnOpenEnter stores the type, sets the title and
 * refreshes the forum button, side menu and banner. OnOpenEnd subscribes the banner refresh to
 * RadioStation events and runs the layout, and OnCloseEnd unsubscribes. OnUpdateData lays the bar
 * out again only when the type changes. The layout places moneyBarPivots in a left-to-right row.
 * It then places currencyPivots either in a vertical column or in a right-to-left row over a sized
 * background.
 */
using System;
using Singleton;
using UnityEngine;

public class MoneyBarPopupData
{
	public MoneyBarType barType;
	public string title;

	/// <summary>
	/// A null or empty name leaves the title label empty.
	/// </summary>
	public MoneyBarPopupData(MoneyBarType type, string name = null)
	{
		this.barType = type;
		this.title = name;
	}
}

public class MoneyBarPopup : PopupBase
{
	public MoneyBarType currentType;

	public MoneyBarPivot[] moneyBarPivots;

	public MoneyBarPivot[] currencyPivots;

	public UISprite currencyBackground;

	public UILabel sceneTitle;

	public GameObject forumButton;

	public EventBannerUI eventBanner;

	public UIGrid sideMenuGrid;

	/// <summary>
	/// Running layout offsets, reset at the start of every _UpdateMoneyBar pass.
	/// </summary>
	private int currentPivotX;

	private int currentPivotY;

	public override void OnOpenEnter(object data, System.Action callback)
	{
		// The data must be a MoneyBarPopupData, because the cast gives null for any other type and
		// the next line dereferences it.
		MoneyBarPopupData moneyBarPopupData = data as MoneyBarPopupData;
		// This only stores the type; the pivots are laid out later, in OnOpenEnd.
		this._UpdateMoneyBar(moneyBarPopupData.barType);
		this._UpdateTitleName(moneyBarPopupData.title);
		this.forumButton.SetActive(Singleton<CEO>.Instance.active_naverPlug && Singleton<GlobalValue>.Instance.CheckNaverCafeButtonOn());
		this.sideMenuGrid.Reposition();
		this.UpdateBanner();
		base.OnOpenEnter(data, callback);
	}

	public override void OnOpenEnd()
	{
		RadioStation.OnEventBannerUpdated += new RadioStation.DefaultVoid(this.UpdateBanner);
		RadioStation.OnTutorialRefresh += new RadioStation.DefaultVoid(this.UpdateBanner);
		this._UpdateMoneyBar();
		Singleton<SystemAlarmManager>.Instance.ResetAlarmSchedule();
		base.OnOpenEnd();
	}

	public override void OnCloseEnd()
	{
		base.OnCloseEnd();
		// Removing a new delegate for the same instance method detaches the handler added in
		// OnOpenEnd, because delegates with the same target and method compare equal.
		RadioStation.OnEventBannerUpdated -= new RadioStation.DefaultVoid(this.UpdateBanner);
		RadioStation.OnTutorialRefresh -= new RadioStation.DefaultVoid(this.UpdateBanner);
	}

	private void _UpdateTitleName(string sceneName)
	{
		if (!string.IsNullOrEmpty(sceneName))
		{
			this.sceneTitle.text = sceneName;
		}
		else
		{
			this.sceneTitle.text = string.Empty;
		}
	}

	public override void OnUpdateData(object data)
	{
		MoneyBarPopupData moneyBarPopupData = data as MoneyBarPopupData;
		// The title is refreshed on every update, but the layout is rerun only on a type change.
		if (this.currentType != moneyBarPopupData.barType)
		{
			this._UpdateMoneyBar(moneyBarPopupData.barType);
			this._UpdateMoneyBar();
		}
		this._UpdateTitleName(moneyBarPopupData.title);
	}

	private void _UpdateMoneyBar(MoneyBarType type)
	{
		this.currentType = type;
	}

	private void _UpdateMoneyBar()
	{
		this.currentPivotX = 0;
		this.currentPivotY = 0;
		for (int i = 0; i < this.moneyBarPivots.Length; i++)
		{
			// A pivot is shown only if every bit of its pivotType is set in currentType.
			if ((this.currentType & this.moneyBarPivots[i].pivotType) == this.moneyBarPivots[i].pivotType)
			{
				this.moneyBarPivots[i].gameObject.SetActive(true);
				if (!this.moneyBarPivots[i].ignoreAutoAlign)
				{
					// Example: widths 100 and 80 with Pivot 50 and 40 put the first pivot at x=50
					// and the second at 100+40=140.
					this.moneyBarPivots[i].transform.localPosition = new Vector3((float)(this.currentPivotX + this.moneyBarPivots[i].Pivot), 0f);
					this.currentPivotX += this.moneyBarPivots[i].Width;
				}
			}
			else
			{
				this.moneyBarPivots[i].gameObject.SetActive(false);
			}
		}
		// Y is still 0 here, so a column layout starts at the top.
		this.currentPivotX = 0;
		bool isTotalRewardShown = false;
		if ((this.currentType & MoneyBarType.CurrencyAilgn) == MoneyBarType.CurrencyAilgn)
		{
			for (int j = 0; j < this.currencyPivots.Length; j++)
			{
				if ((this.currentType & this.currencyPivots[j].pivotType) == this.currencyPivots[j].pivotType)
				{
					this.currencyPivots[j].gameObject.SetActive(true);
					if (!this.currencyPivots[j].ignoreAutoAlign)
					{
						if (j == 0)
						{
							// Only the first entry shifts X left by its Pivot, so all aligned
							// entries share that one x. Y drops by Height+5 per entry, so two
							// entries of height 30 sit at y=0 and y=-35.
							this.currentPivotX -= this.currencyPivots[j].Pivot;
						}
						this.currencyPivots[j].transform.localPosition = new Vector3((float)this.currentPivotX, (float)this.currentPivotY);
						this.currentPivotY -= this.currencyPivots[j].Height + 5;
					}
					if (this.currencyPivots[j].pivotType == MoneyBarType.TotalReward)
					{
						isTotalRewardShown = true;
					}
				}
				else
				{
					this.currencyPivots[j].gameObject.SetActive(false);
				}
			}
		}
		else
		{
			int backgroundWidth = 0;
			// This walks from the last index down. Each shown pivot moves X left by its Width, so
			// widths 60 then 40 give X=-60 then X=-100.
			for (int k = this.currencyPivots.Length - 1; k >= 0; k--)
			{
				if ((this.currentType & this.currencyPivots[k].pivotType) == this.currencyPivots[k].pivotType)
				{
					this.currencyPivots[k].gameObject.SetActive(true);
					this.currentPivotX -= this.currencyPivots[k].Width;
					this.currencyPivots[k].transform.localPosition = new Vector3((float)(this.currentPivotX + this.currencyPivots[k].Pivot), 0f);
					// ATK_DEF never widens the background. TotalReward adds its width and removes
					// it again, and it moves the background to its own left edge.
					if (this.currencyPivots[k].pivotType != MoneyBarType.ATK_DEF)
					{
						backgroundWidth += this.currencyPivots[k].Width;
					}
					if (this.currencyPivots[k].pivotType == MoneyBarType.TotalReward)
					{
						isTotalRewardShown = true;
						backgroundWidth -= this.currencyPivots[k].Width;
						this.currencyBackground.transform.localPosition = new Vector3((float)this.currentPivotX, 0f);
					}
				}
				else
				{
					this.currencyPivots[k].gameObject.SetActive(false);
				}
			}
			// With no TotalReward shown, the background stays at the origin; with zero width it is
			// hidden.
			if (0 < backgroundWidth)
			{
				this.currencyBackground.gameObject.SetActive(true);
				if (!isTotalRewardShown)
				{
					this.currencyBackground.transform.localPosition = Vector3.zero;
				}
				this.currencyBackground.width = backgroundWidth;
			}
			else
			{
				this.currencyBackground.gameObject.SetActive(false);
			}
		}
	}

	private void UpdateBanner()
	{
		// Banner updates are skipped while a forced tutorial is available or the banner is
		// inactive in the hierarchy.
		if (Singleton<TutorialManager>.Instance.CheckAvailableForced())
		{
			return;
		}
		if (!this.eventBanner.gameObject.activeInHierarchy)
		{
			return;
		}
		MasterData.MasterEvent[] openedEvent = MasterTable.Instance.GetOpenedEvent();
		if (0 < openedEvent.Length)
		{
			this.eventBanner.gameObject.SetActive(true);
			this.eventBanner.UpdateEvent(openedEvent);
		}
		else
		{
			this.eventBanner.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Lets the layout be rerun from the Inspector context menu.
	/// </summary>
	[ContextMenu("Reposition")]
	public void Reposition()
	{
		this._UpdateMoneyBar();
	}
}
