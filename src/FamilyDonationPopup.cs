/*
 * Family donation screen with tab buttons and a tooltip shown and hidden on request. On open, it
 * registers a back-button handler that switches to the family zone. It also schedules one refresh
 * at the next server contents reset. That refresh requests family point info and updates the tab
 * list when the request succeeds.
 */
using UnityEngine;
using System;
using MafiaDebug;
using Singleton;

public class FamilyDonationPopup : PopupBase
{
	public DonationTabButtonGrid	tabGrid;
	public UnityEngine.GameObject	tooltip;

	public override void OnOpenEnter( object data, Action callback )
	{
		RadioStation.OnPopupBack.Add( new BackButtonData( this.popupBaseData.id, this.OnBackButton ) );

		this.tabGrid.Init();
		_CheckRefreshTime();
		base.OnOpenEnter( data, callback );
	}

	public override void OnCloseEnd()
	{
		// Cancels the pending refresh so it cannot fire after the popup closes.
		CancelInvoke( "_OnRefreshData" );
	}

	public void OnBackButton()
	{
		Singleton<mfSceneManager>.Instance.ChangeGameZone( GAME_ZONE_TYPE.Family );
	}

	public void OpenDonationInfo()
	{
		this.tooltip.SetActive( true );
	}

	public void CloseDonationInfo()
	{
		this.tooltip.SetActive( false );
	}

	private void _CheckRefreshTime()
	{
		// The delay is the reset time minus the current server time; for example, 1 h 30 min left
		// schedules the refresh in 5400 seconds. Only one refresh is scheduled per open.
		TimeSpan renewTimeSpan	= Util.GetServerContentsResetTime( 1.0 ) - Util.GetServerTime();

		Invoke( "_OnRefreshData", ( float )renewTimeSpan.TotalSeconds );
	}

	private void _OnRefreshData()
	{
		WAS_GET_FAMILY_POINT_INFO packet	= new WAS_GET_FAMILY_POINT_INFO();

		packet.resWasDataSuccessFn	+= 
			delegate( WASPacketBase _packet )
			{
				tabGrid.OnUpdateList();
			};

		packet.Send( true );
	}

}
