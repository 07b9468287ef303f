/*
 * Shows achievement banners one at a time from a queue. Each OnUpdateData call enqueues an entry
 * and starts the display coroutine if it is not running yet. The coroutine then loops for the
 * popup's life, showing each queued entry and waiting until ShowEnd clears the showing flag before
 * taking the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MAFIA;

public class EditorAchievementPopupData
{
	public string ID;
	public float Progress;

	public EditorAchievementPopupData( string id, float progress )
	{
		this.ID = id;
		this.Progress = progress;
	}
}

public class EditorAchievementPopup : PopupBase
{
	public GameObject achievementBanner;
	public UILabel labalAchievementID;
	public UILabel labalAchievementProgress;

	private bool _nowShowing = false;
	/// <summary>
	/// Set when the display loop starts, which keeps a second loop from being started.
	/// </summary>
	private bool _coroutineRunning = false;
	
	private Queue<EditorAchievementPopupData> _achievementBannerDatas = new Queue<EditorAchievementPopupData>();

	public override void OnUpdateData( System.Object data )
	{
		base.OnUpdateData( data );


		this._achievementBannerDatas.Enqueue( data as EditorAchievementPopupData );

		if( this._coroutineRunning == false )
		{
			StartCoroutine( this.ShowCoroutine() );
		}
	}

	IEnumerator ShowCoroutine()
	{
		this._coroutineRunning = true;

		while( true )
		{
			while( this._nowShowing )
			{
				yield return null;
			}


			yield return null;

			while( this._achievementBannerDatas.Count > 0 )
			{
				yield return null;

				EditorAchievementPopupData achievementData = this._achievementBannerDatas.Dequeue();

				// Null entries, such as data of another type cast with as, are skipped.
				if( achievementData == null )
				{
					continue;
				}

				this.labalAchievementID.text		= achievementData.ID;
				this.labalAchievementProgress.text	= achievementData.Progress.ToString( "F0" );

				// The banner is turned off for a frame before being turned on, so each entry
				// activates the object again even when it is already active.
				this.achievementBanner.SetActive( false );

				yield return null;

				this.achievementBanner.SetActive( true );
				this._nowShowing = true;

				while( this._nowShowing )
				{
					yield return null;
				}
			}

			yield return null;
		}
	}
	
	/// <summary>
	/// Must be called when a banner finishes; until then the loop waits, and newer entries stay
	/// queued.
	/// </summary>
	public void ShowEnd()
	{
		this.achievementBanner.SetActive( false );
		this._nowShowing = false;
	}
}
