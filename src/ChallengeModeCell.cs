/*
 * List cell for one challenge. It takes its title from the event or normal master table depending
 * on IsEvent, picks the status child panel by Status and lets that panel draw itself, and runs a
 * once-per-second timer showing the time until start or end. Once the end passes, it stops the
 * timer and shows the ended text. Unless the status is already Reward, it also requests a fresh
 * challenge list and then refreshes ChallengeListPopup.
 */
using System;
using UnityEngine;

public class ChallengeModeCell : MonoBehaviour
{
	public UITexture textureBackground;
	public UILabel labelTitle;
	public UILabel labelTimer;
	public ObjectSelector statusSelector;

	private MasterData.WASObject_ChellengeInfo _curInfo;
	
	private void OnDisable()
	{
		// Stops the repeating timer while the cell is disabled.
		CancelInvoke("UpdateTimer");
	}
	
	public virtual void UpdateUI( MasterData.WASObject_ChellengeInfo info )
	{
		_curInfo = info;
		
		if(_curInfo.IsEvent)
		{
			MasterData.MasterChallengeEvent challengeEvent = MasterTable.Instance.GetMasterChallengeEvent(_curInfo.challenge_master_id); 
			if(null != challengeEvent)
			{
				labelTitle.text = Localization.Get(challengeEvent.Name);
			}
			else
			{
		        MafiaDebug.Debug.LogError(string.Format("Can't find event challenge id : {0}", _curInfo.challenge_master_id));
			}
		}
		else
		{
			MasterData.MasterChallengeNormal challengeNormal = MasterTable.Instance.GetMasterChallengeNormal(_curInfo.challenge_master_id); 
			if(null != challengeNormal)
			{
				labelTitle.text = Localization.Get(challengeNormal.Name);
			}
			else
			{
		        MafiaDebug.Debug.LogError(string.Format("Can't find normal challenge id : {0}", _curInfo.challenge_master_id));
			}
		}
		
		InvokeRepeating( "UpdateTimer", 0.0f, 1.0f );
		
		// The Status value cast to int is the child index, so the selector's children must follow
		// the ChallengeStatus order.
		ChallengeModeStatus modeStatus = statusSelector.Select<ChallengeModeStatus>((int)_curInfo.Status);
		modeStatus.UpdateUI( _curInfo );
	}
	
	
	private void UpdateTimer()
	{
		// A positive value means the start time has passed; exactly zero still counts as not
		// started.
		TimeSpan durationTime = Util.GetServerTime() - _curInfo.start_datetime;
		
		if( 0 < durationTime.TotalSeconds)
		{
			durationTime = _curInfo.end_datetime - Util.GetServerTime();
			
			// Zero remaining seconds still shows the countdown; only a negative value ends it.
			if( 0 <= durationTime.TotalSeconds)
			{
				labelTimer.text = Localization.Format("CODE_END_IN", BeaconTool.DurationIndicator.SecondsToString(durationTime, BeaconTool.DurationIndicator.TimeType.Default));
			}
			else
			{
				CancelInvoke("UpdateTimer");
				labelTimer.text = Localization.Get("CODE_ALREADY_ENDS");
				
				if(_curInfo.Status != ChallengeStatus.Reward)
				{
					WAS_GET_CHALLENGE_LIST packet = new WAS_GET_CHALLENGE_LIST();
					packet.resWasDataSuccessFn += ( WASPacketBase _packet ) => 
					{
						PopupManager.UpdateData<ChallengeListPopup>(null, null);

					};
					packet.Send();
				}
			}
		}
		else
		{
			// Negated to make the wait positive: with the start 90 s away the duration is -90 s
			// and 90 s is shown.
			labelTimer.text = Localization.Format("CODE_START_IN", BeaconTool.DurationIndicator.SecondsToString(-durationTime, BeaconTool.DurationIndicator.TimeType.Default));
		}
	}
}
