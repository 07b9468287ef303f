/*
 * Shows the local user's login reward schedules as a row of event buttons, plus a reward panel for
 * the selected schedule built from a prefab named in the master table. Opening fills the button
 * grid from the user's login rewards. Once the open finishes, the schedule passed in as data is
 * selected, or the first button when there is none. OnSelectEvent loads each schedule's panel
 * once, caches it by schedule ID and keeps only the chosen one active. While open, the popup
 * listens for daily reward updates and reselects the shown schedule when its data changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MasterData;
using MafiaDebug;
using Singleton;
using Debug = MafiaDebug.Debug;

public class DailyRewardPopup : PopupBase
{
	public Transform prefabPivot;
	public GridBase gridEventButtons;

	/// <summary>
	/// Schedule to select when the open finishes; 0 means select the first button.
	/// </summary>
	private UInt32 _InitSchedule = 0;
	/// <summary>
	/// Panels loaded so far, keyed by schedule ID, so returning to a schedule reuses its instance
	/// instead of loading the asset again.
	/// </summary>
	private Dictionary<UInt32, DailyRewardPrefab> _prefabDic = new Dictionary<uint, DailyRewardPrefab>();
	/// <summary>
	/// Schedule whose panel is shown; reset to 0 on each open before any selection happens.
	/// </summary>
	private UInt32 _SelectedSchedule = 0;

	public override void OnOpenEnter( object data, Action callback )
	{
		if( data == null )
		{
			_InitSchedule = 0;
		}
		else
		{
			// A non-null argument must be a boxed UInt32, since the unbox throws for any other
			// type.
			_InitSchedule = ( UInt32 )data;
		}
		_SelectedSchedule = 0;


		WASObject_LoginReward[] rewards = Singleton<LocalUserData>.Instance.GetLoginRewards();

		gridEventButtons.ClearChilds();

		gridEventButtons.AddCells( rewards.Select( x => x.login_reward_schedule_master_id ).ToArray() );

		base.OnOpenEnter( data, callback );
	}

	public override void OnOpenEnd()
	{
		_SelectEventCell( _InitSchedule );

		// Subscribed only after the open finishes and removed in OnCloseEnd, so updates are
		// handled only while the popup is fully open.
		RadioStation.OnDailyRewardUpdated += OnDailyRewardUpdated;

		base.OnOpenEnd();
	}

	public override void OnCloseEnd()
	{
		RadioStation.OnDailyRewardUpdated -= OnDailyRewardUpdated;

		base.OnCloseEnd();
	}

	public void OnDailyRewardUpdated( UInt32 scheduleID )
	{
		if( scheduleID == _SelectedSchedule )
		{
			// Updates for other schedules are ignored; only the shown schedule's button is
			// selected again.
			_SelectEventCell( _SelectedSchedule );
		}
	}

	public void OnSelectEvent( UInt32 scheduleID )
	{
		_SelectedSchedule = scheduleID;

		if( _prefabDic.ContainsKey( scheduleID ) == false )
		{
			// The new panel is added inactive; the loop below then activates and initialises only
			// the chosen one.
			_prefabDic.Add( scheduleID, _LoadPrefab( scheduleID ) );
			_prefabDic[ scheduleID ].gameObject.SetActive( false );
		}

		foreach( KeyValuePair< uint, DailyRewardPrefab > kv in _prefabDic )
		{
			if( kv.Key == scheduleID )
			{
				kv.Value.gameObject.SetActive( true );
				// Init is called on every selection, including for panels taken from the cache.
				kv.Value.Init( scheduleID );
			}
			else
			{
				kv.Value.gameObject.SetActive( false );
			}
		}
	}

	private DailyRewardPrefab _LoadPrefab( UInt32 scheduleID )
	{
		MasterLoginRewardSchedule data = MasterTable.Instance.GetMasterLoginRewardSchedule( scheduleID );

		if( data == null )
		{
			Debug.LogErrorFormat( "Error - No Login Reward Schedule. ID:{0}", scheduleID );
			return null;
		}

		GameObject asset = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>( data.Prefab_AssetBundle, data.Prefab_Name, LoadedAssetType.Prefab  );

		DailyRewardPrefab prefab = asset.GetComponent<DailyRewardPrefab>();

		if( prefab == null )
		{
			Debug.LogErrorFormat( "Error - No DailyRewardPrefab Component. Prefab:\"{0}\"", data.Prefab_Name );
			return null;
		}
		else
		{
			if( prefab.rootPanel != null )
			{
				// The layer is adjusted on the loaded asset itself, before it is copied under
				// prefabPivot.
				prefab.rootPanel.SetLayerOver( panel );
			}

			return PluginUtil.Instantiate( prefab, prefabPivot );
		}
	}

	private void _SelectEventCell( UInt32 scheduleID )
	{
		// ID 0 selects the first button, as when the popup opens with null data; otherwise the
		// first cell whose ScheduleID matches is selected, and nothing is selected if none match.
		if( scheduleID == 0 )
		{
			gridEventButtons.cellList[ 0 ].ProcessGridCellEvent( GridCellEvent.Select );
		}
		else
		{
			DailyRewardEventCell cell = null;

			for( int i = 0; i < gridEventButtons.cellList.Count; ++i )
			{
				cell = gridEventButtons.cellList[ i ] as DailyRewardEventCell;

				if( cell.ScheduleID == scheduleID )
				{
					cell.ProcessGridCellEvent( GridCellEvent.Select );
					break;
				}
			}
		}
	}
}
