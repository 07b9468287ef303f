using System;

/// <summary>
/// Cover shown while a story or sponsor battle is being matched; it stays until the loading page
/// opens and closes it. The open callback starts the battle.
/// </summary>
public class StoryPreLoadingPopup : PopupBase
{
	public enum StoryPreloadingType
	{
		Story = 0,
		Sponsor,
	}

	/// <summary>
	/// One cover per StoryPreloadingType, in the enum's order.
	/// </summary>
	public ObjectSelector coverSelector;

	public override void OnOpenEnter(object data, Action callback)
	{
		coverSelector.Select((int)(StoryPreloadingType)data);

		base.OnOpenEnter(data, callback);
	}
}
