/*
 * Shows the sponsor battle screen and reacts when the current sponsorship runs out. Opening sets
 * the money bar and the back handler, then lets openUI.InitSponsor decide when the base open
 * continues. OnOpenEnd schedules an expiry check timed by the sponsor's remaining seconds and
 * hides the loading object a frame later. When the check fires, the sponsor data is fetched again
 * and, after the player confirms the notice, the UI is rebuilt or the game moves to the battle
 * list.
 */
using UnityEngine;
using System.Collections;
using MafiaDebug;
using System.Collections.Generic;
using MasterData;

//-------------------------------------------------------
public class SponsorBattlePopup : PopupBase 
{
	public SponsorBattleOpenUI	openUI;
	Coroutine _closeLoadingPage = null;
		
	//---------------------------------------------------
	public override void OnOpenEnter(object data ,System.Action callback)
	{

		PopupManager.UpdateData<MoneyBarPopup>( new MoneyBarPopupData( MoneyBarType.BackGoldCash, Localization.Get("Label_Sponsor_Battle")) );

		// After this handler is registered, base.OnOpenEnter is handed to openUI.InitSponsor as
		// its callback, so the popup's open sequence waits until the sponsor UI has been set up.
		RadioStation.OnPopupBack.Add( new BackButtonData( this.popupBaseData.id, new RadioStation.DefaultVoid( this.OnBackButton ) ) );


		// 후원 타이머
		openUI.InitSponsor(() =>{ base.OnOpenEnter(data, callback); 	});
	} 

	public override void OnOpenEnd()
	{	
		_SponsorInvoke();
		base.OnOpenEnd();

		// 로딩 페이지 비활성화 딜레이 호출로 변경
		if(_closeLoadingPage != null) this.StopCoroutine(_closeLoadingPage);
		_closeLoadingPage = this.StartCoroutine(_DisableLoadingObject());
	}

	IEnumerator _DisableLoadingObject()
	{
		yield return null;
		mfSceneManager.Instance.EnableLoadingObject( false );
	}
	
	
	//--------------------------------------------------
	public override void OnCloseEnd()
	{
		// Cancels the OnSponsorUpdate call scheduled by _SponsorInvoke, so no refetch starts after
		// the popup has closed.
		this.CancelInvoke();

		openUI.OnEndPopup();
		base.OnCloseEnd();

		RadioStation.MyATKChanged();
	}
	
	
	//--------------------------------------------------
	void OnBackButton()
	{
		mfSceneManager.Instance.ChangeGameZone( GAME_ZONE_TYPE.Lobby, null );
	}
		
		
	//--------------------------------------------------
	public void OpenSponsorHelpPopup()
	{
		PopupManager.Open<SponsorBattleHelpPopup>(null);
	}
			
				
//-------------------------------------------------------
	void _SponsorInvoke()
	{
		// An already expired sponsor is refetched at once; otherwise the refetch is scheduled
		// RemainTotalSec seconds later through a string-named Invoke, so renaming OnSponsorUpdate
		// stops the timer.
		if ( LocalUserData.Instance.CurrentSponsor.IsExpired )
		{
			OnSponsorUpdate();
		}
		else
		{
			this.Invoke( "OnSponsorUpdate", LocalUserData.Instance.CurrentSponsor.RemainTotalSec );
		}
	}
	
	void RefreshUI()
	{
		openUI.InitSponsor(null);
	}	
	
	void OnSponsorUpdate()
	{
		// 현재 보고있는 유저가 후원중이였다면. ( DB 갱신 )
		
		WAS_GET_SPONSOR wasCommand = new WAS_GET_SPONSOR();
		wasCommand.resWasDataSuccessFn += (WASPacketBase _packet)=>
		{
			// The expiry notice appears after a successful fetch, and IsEnterable is checked only
			// after the player confirms it.
			PopupManager.InfoOK("Label_Sponsor_Battle_Expire", ()=>{
					if ( LocalUserData.Instance.CurrentSponsor.IsEnterable)
					{
						RefreshUI();						
					}
					else
					{
						// 배틀리스트로..
						mfSceneManager.Instance.ChangeGameZone( GAME_ZONE_TYPE.BattleList , null);
					}
					
			});

		};
		wasCommand.Send(true);
	}
		
//----------------------------------------------------
	public override void OnEventCustomBackBtn()
	{
		if(!Opened) return;

		RadioStation.PopupBack();
	}
}
