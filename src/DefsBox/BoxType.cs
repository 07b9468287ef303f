namespace DefsBox
{
	/// <summary>
	/// The names are matched against MasterGachaBox.BoxType.
	/// </summary>
	public enum BoxType
	{
		None = 0,
		NO_BOX,
		StoryBox,
		PvpBox,
		SponsorBox,
		StarBox,
		GoldBox,
		ChallengeBox,
		FreeBox,
		GunBox,
		MemberBox,
	}
}
