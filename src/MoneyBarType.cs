using System;

/// <summary>
/// A pivot shows when all of its bits are set in the bar type, so the composite values list the
/// pivots each screen shows.
/// </summary>
[Flags]
public enum MoneyBarType
{
	None = 0,
	Back = 1 << 0,
	Gold = 1 << 1,
	Cash = 1 << 2,
	DirtyMoney = 1 << 3,
	ATK_DEF = 1 << 4,
	TotalReward = 1 << 5,
	Family = 1 << 6,
	CurrencyAilgn = 1 << 7,

	Default = Gold | Cash | DirtyMoney | ATK_DEF | TotalReward | CurrencyAilgn,
	BackGoldCash = Back | Gold | Cash,
	BackCurrency = Back | Gold | Cash | DirtyMoney,
	BackInfoCurrency = Back | ATK_DEF | Gold | Cash | DirtyMoney,
	JobListScene = Back | Gold | Cash | DirtyMoney | TotalReward,
}
