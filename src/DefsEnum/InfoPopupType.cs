namespace DefsEnum
{
	/// <summary>
	/// The value indexes the InfoPopup selector.
	/// </summary>
	public enum InfoPopupType
	{
		NONE,
		OK,
		YES_NO,
		YES_NO_CANCEL,
		BUY,
		BUY_BY_GEM,
		LevelUp,
		USE_CURRENCY,
	}
}
