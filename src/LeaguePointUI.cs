/*
 * Drives the league fame gauge on the battle result screen. UpdateUI must run first: it stores the
 * result and lays out the starting state. For a win that is the old league and fame; for a loss it
 * is the final lowered state, with no animation. StartLeagueGauge then runs two coroutines for a
 * win only. One fades the increment label, and the other tweens fame up the gauge, stopping for a
 * popup when fame crosses the league's promote fame. Afterwards the new-record sequence plays and
 * EndElement is called.
 */
using UnityEngine;
using System.Collections;

using MafiaPacket;
using MafiaDebug;
using static DefsReward;
using Singleton;

public class LeaguePointUI : ResultElementBaseUI
{
	/// <summary>
	/// Seconds the full gauge is held before the promotion popup opens, measured in scaled time by
	/// WaitForSeconds.
	/// </summary>
	public float 			promotionDelay				= 5.0f;
	/// <summary>
	/// Seconds for the fame tween; the increment fade runs for this minus its 0.5 s hold, which is
	/// 1.0 s by default.
	/// </summary>
	public float 			gaugeAnmatingDuration 		= 1.5f;
	public LeanTweenType 	easeType					= LeanTweenType.easeInOutQuint;
		
	public	UILabel					leagueName;
	public	UILabel					leaguePoint;
	public LeagueInsigniaCreator	leagueFlag;
	public	UILabel					nextLeagueName;
	public	UILabel					nextLeagueStartPoint;
	public UILabel					decrementFamePoint;	
	public UISlider					upperSlider;
	public UISlider					lowwerSlider;
	public UISprite					thumbCursor;
	public UILabel 					fameIncrement;
	public GameObject				gaugeFullEffect;
	public AudioSource				gaugeEffectSound;

	public NewRecordUI				newRecordUI;

	private LeanTween.DelFunc		_tweenFunction;
	private MasterData.BattleResult _result;

	private bool _initialized;
	/// <summary>
	/// Raised while the promotion popup is open; the gauge loop waits on it and the increment fade
	/// stops advancing.
	/// </summary>
	private bool _leaguePromotePopupOpened;
	/// <summary>
	/// Set when the result has highest-league rewards; decides whether the promotion popup receives
	/// them or null.
	/// </summary>
	private bool _leaguePromotionReward;
	public void Awake()
	{
		_initialized = false;
	}
		
	public override void UpdateUI( GameResultPopupData data, MafiaPacket.BattleType type )
	{
		_result = data.battleResult;

		if( null != _result )
		{
			_initialized = true;

			if( null != newRecordUI )
				newRecordUI.gameObject.SetActive( false );

			_tweenFunction = Util.GetEasingFunction( easeType );

			if( null != decrementFamePoint )
			{
				decrementFamePoint.gameObject.SetActive( false );
			}

			if( null != gaugeFullEffect )
			{
				gaugeFullEffect.SetActive( false );
			}

			thumbCursor.alpha		= 0.0f;

			if( _result.IsWin )
			{
				_SetLeaguInfo( _result.old_league_master_id );
				leaguePoint.text = _result.old_fame.ToString();
				_leaguePromotionReward = _result.rewards_highest_league != null && _result.rewards_highest_league.Length > 0;
				
				MasterData.MasterLeagueInfo currentLeague = MasterTable.Instance.GetMasterLeagueInfo( _result.old_league_master_id );
				if( null != currentLeague )
				{
					// Places the old fame within the old league's range: StartFame 1000,
					// PromoteFame 2000 and old fame 1500 give 0.5. Clamp01 pins out-of-range fame
					// to the gauge ends.
					float leagueRange = (float)currentLeague.PromoteFame - currentLeague.StartFame;
					float point = (float)_result.old_fame - currentLeague.StartFame;

					upperSlider.value = Mathf.Clamp01( point / leagueRange );
					lowwerSlider.value = 0.0001f;
				}
			}
			else
			{
				_SetLeaguInfo( _result.new_league_master_id );
				_DecreaseGauge( _result.new_league_master_id, _result.old_fame, _result.new_fame );
			}
		}
	}

	public void StartLeagueGauge()
	{
		// Only a win animates, because UpdateUI fully laid out a loss. The increment shown is new
		// fame minus old fame.
		if( true == _initialized && null != _result )
		{
			if( true == _result.IsWin )
			{
				StartCoroutine( _Coroutine_FadeOutIncrement( _result.new_fame - _result.old_fame ) );
				StartCoroutine( _Coroutine_IncreaseGauge( _result.old_league_master_id, _result.new_league_master_id, _result.old_fame, _result.new_fame ) );
			}
		}
	}

	/// <summary>
	/// Treats leagueID + 1 as the next league. With no next league its labels are cleared; a
	/// missing current league leaves those labels unchanged.
	/// </summary>
	private void _SetLeaguInfo( uint leagueID )
	{
		MasterData.MasterLeagueInfo league = MasterTable.Instance.GetMasterLeagueInfo( leagueID );
		MasterData.MasterLeagueInfo nextLeague = MasterTable.Instance.GetMasterLeagueInfo( leagueID + 1 );
		if( null != league )
		{
			var foreColor = Util.HexToRGB( league.LeagueColor );
			upperSlider.foregroundWidget.color = foreColor;
			leagueName.text = league.LocalLeagueName;
			leagueFlag.Set( league.Icon, Singleton<LocalUserData>.Instance.league.godfather_win_count, false );
		}

		if( null != nextLeague )
		{
			var nextLeagueColor = Util.HexToRGB( nextLeague.LeagueColor );
			nextLeagueName.text 			= nextLeague.LocalLeagueName;
			nextLeagueStartPoint.text 		= nextLeague.StartFame.ToString();
			nextLeagueStartPoint.color = nextLeagueColor;
		}
		else
		{
			nextLeagueName.text = string.Empty;
			nextLeagueStartPoint.text = string.Empty;
		}
	}
		
	/// <summary>
	/// Tweens fame from oldFame to newFame on the lower slider. When prevLeagueID is below
	/// curLeagueID, this takes the promotion path with popups; otherwise fame moves only within the
	/// current league.
	/// </summary>
	private IEnumerator _Coroutine_IncreaseGauge( uint prevLeagueID, uint curLeagueID, uint oldFame , uint newFame ) 
	{
		gaugeEffectSound.Play();

		if( prevLeagueID < curLeagueID )
		{
			uint		tempLeagueID = prevLeagueID;

			MasterData.MasterLeagueInfo oldLeagueInfo 		= MasterTable.Instance.GetMasterLeagueInfo( tempLeagueID );
			MasterData.MasterLeagueInfo oldNextLeagueInfo 	= MasterTable.Instance.GetMasterLeagueInfo( tempLeagueID + 1 );

			uint  leagueStart 	= oldLeagueInfo.StartFame;
			uint  leagueEnd 	= oldLeagueInfo.PromoteFame;
			uint  leagueRange 	= leagueEnd - leagueStart;

			float passedTime 	= 0;
			float end			= 0;

			float curFame = oldFame;

			while( curFame < newFame )
			{
				// passedTime grows by just one frame's unscaled delta per pass, so the tween
				// stands still during the promotion delay and the popup, then resumes where it
				// stopped.
				passedTime	+= Time.unscaledDeltaTime;
				end			= Mathf.Clamp01( passedTime / gaugeAnmatingDuration );
				curFame		= _tweenFunction( oldFame, newFame, end );

				// Crossing promote fame fills the gauge, shows the full effect, waits, then opens
				// the popup. Afterwards leagueEnd holds the next league's promote fame, so this
				// branch fires again only if fame passes that too.
				if( curFame >= leagueEnd && tempLeagueID <= curLeagueID)
				{
					tempLeagueID++;			// for next loop

					lowwerSlider.value = 1.0f;
					leaguePoint.text   = leagueEnd.ToString();

					if( null != gaugeFullEffect )
					{
						gaugeFullEffect.SetActive( true );
					}

					yield return new WaitForSeconds( promotionDelay );
					
					MasterData.MasterLeagueInfo tempLeagueInfo 		= MasterTable.Instance.GetMasterLeagueInfo( tempLeagueID );
					MasterData.MasterLeagueInfo tempNextLeagueInfo 	= MasterTable.Instance.GetMasterLeagueInfo( tempLeagueID + 1);

					_leaguePromotePopupOpened = true;
					// The highest-league rewards are saved before the popup opens, whether or not
					// they are handed to it.
					SLUD.SaveNewRewardData( _result.rewards_highest_league );
					PopupManager.Open<LeaguePromotePopup>( 	_leaguePromotionReward ? _result.rewards_highest_league : null,
						(PopupBase x) => 
						{
							// Resets both sliders and moves the range to the league after the old
							// one, e.g. a 2000 to 3000 league with fame 2300 then shows 0.3.
							upperSlider.value  	= 0;
							lowwerSlider.value 	= 0;
							leagueStart 		= oldNextLeagueInfo.StartFame;
							leagueEnd 			= oldNextLeagueInfo.PromoteFame;
							leagueRange 		= leagueEnd - leagueStart;

							_SetLeaguInfo( tempLeagueID );

							if( gaugeEffectSound.isPlaying ) 
							{
								gaugeEffectSound.Stop();
							}

							return;
						},
						( PopupBase x ) => 
						{
							// Clearing the flag releases the wait loop below and lets the
							// increment fade go on.
							_leaguePromotePopupOpened = false;

							if( !gaugeEffectSound.isPlaying )
							{
								gaugeEffectSound.Play();
							}

							RadioStation.ReviewChecked();

							return;
						}
					);

					while( true == _leaguePromotePopupOpened )
					{
						yield return null;
					}
				}
				else
				{
					// Within a league the slider shows fame's share of the range, e.g. 1750 in a
					// 1000 to 2000 league gives 0.75.
					lowwerSlider.value 	= Mathf.Clamp01( (curFame - leagueStart) / (float)leagueRange );
					leaguePoint.text  	= curFame.ToString("F0");
				}

				yield return null;
			}

			// Adjust gauge's value (Because of decimal)
			MasterData.MasterLeagueInfo curLeagueInfo 		= MasterTable.Instance.GetMasterLeagueInfo( curLeagueID );
			MasterData.MasterLeagueInfo curNextLeagueInfo 	= MasterTable.Instance.GetMasterLeagueInfo( curLeagueID + 1);

			leaguePoint.text   = newFame.ToString();
			lowwerSlider.value = Mathf.Clamp01( ((float)newFame - curLeagueInfo.StartFame) / ((float)curLeagueInfo.PromoteFame - curLeagueInfo.StartFame) );
			upperSlider.value = 0.0f;
		}
		else
		{
			MasterData.MasterLeagueInfo curLeagueInfo 	= MasterTable.Instance.GetMasterLeagueInfo( curLeagueID );
			MasterData.MasterLeagueInfo nextLeagueInfo 	= MasterTable.Instance.GetMasterLeagueInfo( curLeagueID + 1 );

			float 	leagueStart 	= curLeagueInfo.StartFame;
			float 	leagueEnd 		= curLeagueInfo.PromoteFame;
			float 	leagueRange 	= leagueEnd - leagueStart;

			// Exact final position, applied after the loop so the slider ends on newFame and not
			// on the last tweened frame.
			float 	end				= ((float)newFame - curLeagueInfo.StartFame) / leagueRange;
			float 	passedTime 		= 0;
			float 	ratio			= 0;
			float 	curFame 		= oldFame;
			
			float   startTime		= Time.realtimeSinceStartup;

			while( curFame < newFame )
			{
				passedTime	= (Time.realtimeSinceStartup - startTime);
				ratio		= Mathf.Clamp01( passedTime / gaugeAnmatingDuration );
				curFame		= _tweenFunction( oldFame, newFame, ratio );

				lowwerSlider.value 	= Mathf.Clamp01( (curFame - curLeagueInfo.StartFame) / leagueRange );
				leaguePoint.text  	= curFame.ToString("F0");

				yield return null;
			}

			leaguePoint.text   	= newFame.ToString();
			lowwerSlider.value 	= end;

			RadioStation.ReviewChecked();
		}

		gaugeEffectSound.Stop();
		
		// Waits for the new-record sequence, which holds on each record until a tap, before
		// closing this element.
		yield return StartCoroutine( newRecordUI.PlayNewRecord( _result ) );

		EndElement();
	}

	private void _DecreaseGauge( uint curLeagueID, uint oldFame , uint newFame )
	{
		MasterData.MasterLeagueInfo curLeagueInfo 	= MasterTable.Instance.GetMasterLeagueInfo( curLeagueID );

		float leagueStart 	= curLeagueInfo.StartFame;
		float leagueEnd 	= curLeagueInfo.PromoteFame;
		float leagueRange 	= leagueEnd - leagueStart;

		float end			= ((float)newFame - curLeagueInfo.StartFame) / leagueRange;
		float curFame 		= oldFame;
		float startTime		= Time.realtimeSinceStartup;

		// Fame lost, shown as "(-100)" for old fame 1500 and new fame 1400; the label stays hidden
		// when this is zero.
		uint increasedFameValue = oldFame - newFame;

		if( null != decrementFamePoint && 0 < increasedFameValue)
		{
			decrementFamePoint.text = string.Format("(-{0})", increasedFameValue);
			decrementFamePoint.gameObject.SetActive( true );
		}

		leaguePoint.text 		= newFame.ToString();
		upperSlider.value	= end;
		lowwerSlider.value	= end;
	}

	/// <summary>
	/// Shows the increment with the cursor at full alpha, holds 0.5 s, then fades the cursor out
	/// over the rest of the gauge duration in scaled time, pausing while the promotion popup is
	/// open.
	/// </summary>
	IEnumerator _Coroutine_FadeOutIncrement(uint increment)
	{
		fameIncrement.text = "+ " + increment;
		thumbCursor.alpha = 1.0f;
		yield return new WaitForSeconds( 0.5f );

		float duration	= gaugeAnmatingDuration - 0.5f;
		float passedTime = 0;
		float ratio = 0;

		while(passedTime <= duration)
		{
			if( !_leaguePromotePopupOpened )
			{
				passedTime	+= Time.deltaTime;
				ratio		= Mathf.Clamp01( passedTime / duration );

				thumbCursor.alpha = Mathf.Lerp(1.0f, 0.0f, ratio );
			}

			yield return null;
		}

		thumbCursor.alpha = 0;
	}
}
