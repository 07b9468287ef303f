/*
 * Animates the family fame panel of the game result screen. UpdateUI shows the family's mark,
 * level, name and the fame from before this battle. Players not yet past the season play-count
 * threshold first see their progress slider advance one game. The battle's added fame then counts
 * up point by point, and the element ends. With no family, or no member entry for this account,
 * the panel is hidden and the element ends at once.
 */
using UnityEngine;
using System.Collections;
using Singleton;


	public class FamilyPointUI : ResultElementBaseUI
	{
		public float waitTime;
		public float waitTimeForPoint;

		public FamilyMark familyMark;
		public UILabel labelFamilyLevel;
		public UILabel labelFamilyName;
		
		public ObjectSelector playEnoughSelector;

		public UISlider sliderPlayCount;
		public UILabel labelFamilyFame;
		public UILabel labelAddFamilyFame;
		public UILabel labelEnoughMyFame;

		public GameObject disableObjectForNoFamily = null;
		
		bool _playEnough = false;
		uint _currentFamilyFame = 0;
		uint _add_family_fame = 0;

		public override void UpdateUI(GameResultPopupData data, MafiaPacket.BattleType type)
		{
			if (Singleton<LocalUserData>.Instance.family == null)
			{
				_CloseFamilyPointUI();
				return;
			}

			MasterData.WASObject_FamilyMember info = Singleton<LocalUserData>.Instance.GetMyFamilyMemberInfo(Singleton<LocalUserData>.Instance.account_idx);

			if (info == null)
			{
				_CloseFamilyPointUI();
				return;
			}

			familyMark.SetFamilyMark(Singleton<LocalUserData>.Instance.family.family_mark_master_id);

			labelFamilyLevel.text = Localization.Format(DefsString.ToLevelString(Singleton<LocalUserData>.Instance.family.family_level));
			labelFamilyName.text = string.Format("[{0}]", Singleton<LocalUserData>.Instance.family.family_name);

			// Past the threshold the selector is disabled and the slider step is skipped; at
			// exactly the threshold the slider still runs.
			_playEnough = Singleton<LocalUserData>.Instance.league.SeasonPlayCount > Singleton<GlobalValue>.Instance.family_fame_play_count ? true : false;

			if (Singleton<LocalUserData>.Instance.league.SeasonPlayCount > Singleton<GlobalValue>.Instance.family_fame_play_count)
			{
				playEnoughSelector.Disable();
			}
			else
			{
				playEnoughSelector.Select(0);
			}

			_add_family_fame = data.battleResult.add_family_fame;

			// The starting value is the fame before this battle, e.g. 1000 current and 20 added
			// shows 980 and counts up to 1000; at exactly the threshold user_fame is subtracted as
			// well.
			if( Singleton<LocalUserData>.Instance.league.SeasonPlayCount == Singleton<GlobalValue>.Instance.family_fame_play_count ) 
			{
				_currentFamilyFame = info.CurrentFamilyFame - _add_family_fame - Singleton<LocalUserData>.Instance.league.user_fame;
			}
			else 
			{
				_currentFamilyFame = info.CurrentFamilyFame - _add_family_fame;
			}
			
			labelFamilyFame.text = string.Format("{0} P", _currentFamilyFame);
			labelAddFamilyFame.gameObject.SetActive(false);
			labelAddFamilyFame.text = string.Format("+{0}", _add_family_fame);		

						
			if (_playEnough)
			{
				StartCoroutine(_UpdatePoint());
			}
			else
			{
				labelEnoughMyFame.text = string.Format("(+{0})", Singleton<LocalUserData>.Instance.league.user_fame);

				// The slider starts one game behind and _UpdateSlider moves it to the current
				// count, e.g. 3 games out of 5 goes from 0.4 to 0.6.
				sliderPlayCount.value = (float)(Singleton<LocalUserData>.Instance.league.SeasonPlayCount - 1) / Singleton<GlobalValue>.Instance.family_fame_play_count;
				StartCoroutine(_UpdateSlider());
			}

			fsm.gameObject.SetActive(true);
			fsm.Reset();

			
		}
		
		IEnumerator _UpdateSlider()
		{
			yield return new WaitForSeconds(waitTime);

			sliderPlayCount.value = (float)Singleton<LocalUserData>.Instance.league.SeasonPlayCount / Singleton<GlobalValue>.Instance.family_fame_play_count;

			yield return null;

			yield return StartCoroutine(_UpdatePoint());
		}

		IEnumerator _UpdatePoint()
		{
			yield return new WaitForSeconds(waitTime);

			labelAddFamilyFame.gameObject.SetActive(true);
			yield return null;

			// The count rises one point per step, so it takes about _add_family_fame times
			// waitTimeForPoint seconds.
			for (int i = 0; i < _add_family_fame; i++)
			{
				_currentFamilyFame++;
				labelFamilyFame.text = string.Format("{0} P", _currentFamilyFame);
				yield return new WaitForSeconds(waitTimeForPoint);
			}
			yield return null;

			// Reaching the threshold in this battle switches the selector to its second state.
			if (Singleton<LocalUserData>.Instance.league.SeasonPlayCount == Singleton<GlobalValue>.Instance.family_fame_play_count)
			{
				playEnoughSelector.Select(1);
			}

			EndElement();
		}

		private void _CloseFamilyPointUI()
		{
			if (null != disableObjectForNoFamily)
			{
				disableObjectForNoFamily.SetActive(false);
			}
			fsm.gameObject.SetActive(false);

			EndElement();
		}
}
