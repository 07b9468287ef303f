/*
 * Hosts the family tabs and ties them to lobby navigation and chat events. Opening registers the
 * back button as a return to the lobby and subscribes to leaving the family, and closing
 * unsubscribes. After opening, the money bar switches to family mode and the loading overlay is
 * hidden one frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using MafiaDebug;
using MAFIA.Chat;
using MAFIA.Family;


public class FamilyPopup : PopupBase
{
	public FamilyTabController	tabController;
	
	Coroutine _closeLoadingPage = null;

	public override void OnOpenEnter(object data, Action callback)
	{
		RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, OnBackButton));

		// Paired with the removal in OnCloseEnd, so the singleton does not keep calling a closed
		// popup.
		Singleton<ChatManager>.Instance.onLeaveFromFamily += _OnKickFromFamily;

		tabController.Init();

		base.OnOpenEnter(data, callback);
	}

	public override void OnOpenEnd()
	{
		PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.Family, Localization.Get("LABEL_FAMILY")));
        
		// A repeated OnOpenEnd cancels the pending hide before it starts a new one.
		if(_closeLoadingPage != null)
		{
			StopCoroutine(_closeLoadingPage);
		}
		
		_closeLoadingPage = StartCoroutine(_DisableLoadingObject());
	}

	public override void OnCloseEnd()
	{
		Singleton<ChatManager>.Instance.onLeaveFromFamily -= _OnKickFromFamily;
	}

	IEnumerator _DisableLoadingObject()
	{
		yield return null;
		Singleton<mfSceneManager>.Instance.EnableLoadingObject(false);
	}

	public void OnBackButton()
	{
		Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby, null);
	}

	public void _OnKickFromFamily(MasterData.WASObject_Family info, MasterData.WASObject_FamilyMember[] members)
	{
		// Leaving the family closes these family-related popups, then rebuilds the tabs and shows
		// Search.
		PopupManager.Close<GunSelectPopup>();
		PopupManager.Close<ChatInputPopup>();
		PopupManager.Close<FamilyDonationPopup>();
		PopupManager.Close<BuyFamilyShopItemPopup>();
		PopupManager.Close<FamilyInfoPopup>();
		PopupManager.Close<DonationListPopup>();
		PopupManager.Close<RequestFriendlyBattlePopup>();

		tabController.UpdateTab();
		tabController.SelectTab(FamilyTab.Search);
	}
}
