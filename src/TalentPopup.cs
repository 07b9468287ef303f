using System;
using Singleton;

/// <summary>
/// Talent pages (0 attack, 1 defence): one page is shown in the grid at a time, and the shown page
/// can be made the one in use.
/// </summary>
public class TalentPopup : PopupBase
{
	public CharacterTalentGrid talentGrid;
	/// <summary>
	/// One tab look per page, in page order.
	/// </summary>
	public ObjectSelector pageSelector;
	public UIButton buttonUsePage;

	uint _page;

	public override void OnOpenEnter(object data, Action callback)
	{
		_ShowPage(Singleton<LocalUserData>.Instance.user_talent_page);

		base.OnOpenEnter(data, callback);
	}

	public void OnClickAttackPage()
	{
		_ShowPage(0);
	}

	public void OnClickDefencePage()
	{
		_ShowPage(1);
	}

	public void OnClickUsePage()
	{
		WAS_SELECT_TALENT_PAGE packet = new WAS_SELECT_TALENT_PAGE();
		packet.reqData.talent_page = _page;

		packet.resWasDataSuccessFn += delegate (WASPacketBase _packet)
		{
			RadioStation.UserDataUpdated();
			RadioStation.TalentPageUpdate();
			Singleton<CEO>.Instance.ShowLoadingIndicator(false);
			_UpdateUsePage();

			SimpleInfoPopup.ShowSimpleInfo(Localization.Get(DefsString.TalentUse), SimpleInfoPopupData.SimpleInfoType.Info);
		};

		packet.Send();
	}

	void _ShowPage(uint page)
	{
		_page = page;
		pageSelector.Select((int)page);
		talentGrid.InitTalent(page);
		_UpdateUsePage();
	}

	void _UpdateUsePage()
	{
		buttonUsePage.isEnabled = _page != Singleton<LocalUserData>.Instance.user_talent_page;
	}
}
