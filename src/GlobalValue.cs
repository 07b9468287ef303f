/*
 * Holds server-driven game settings as public fields on a singleton. ParseJson fills them by
 * matching each JSON key to a field of the same name through reflection, so a new setting only
 * needs a public field whose name and type match the key. ConvertSafeVar then copies the
 * hide-reload flag into an ObscuredBool, which is the copy GunControlManager.StartHideReload
 * reads. The remaining methods derive gem costs and the popup and button visibility from these
 * fields.
 */
using System;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using MAFIA;
using UnityEngine;

public class GlobalValue : Singleton.Singleton<GlobalValue>
{
	/// <summary>
	/// Initialised values are defaults and are overwritten only when ParseJson meets a key with the
	/// same field name.
	/// </summary>
	public uint sponsorship_max_point = 50u;
	public float term_of_status_effect = 0.5f;
	public float gameEndSlowTimeScaleDuration = 2f;
	public float showResultAfterPlayerDead = 2.5f;
	public float flckForceMin = 1400f;
	public float flckForceMax = 1600f;
	public float flckTorqueMin = 28000f;
	public float flckTorqueMax = 32000f;
	public float PVPIntroDelayTime = 3f;
	public float lowHPScreenEffectStartRatio = 0.3f;
	public uint master_data_version;
	public bool maintenance;
	public bool inapp_test;
	public string build_type;
	public int shop_version;
	public uint user_max_level;
	public uint character_max_level;
	public uint car_max_level;
	public uint gun_company_friendship_max_level;
	public uint job_max_level;
	public uint storyBox_max_level;
	public int car_dmg_shooter_hp;
	public uint member_max_level;
	public uint member_buy_dirty_money;
	public int member_buy_count;
	public uint member_buy_count_reset_cash;
	public int member_buy_cooltime_sec;
	public int member_exp_box_size;
	public int member_max_count;
	public int job_end_gem_per_5min;
	public uint bingo_cooltime;
	public uint league_star_box_open_star_count;
	public uint league_star_box_open_count_per_day;
	public uint league_pvp_box_count;
	public uint league_pvp_pay_box_slot_count;
	public uint league_pvp_pay_box_slot_cost;
	public uint league_pvp_box_cooltime_gem_per_5min;
	public uint league_pvp_mission_count_per_day;
	public int league_god_father_rank;
	public uint gem_gold_exchange_ratio;
	public uint gem_dm_exchange_ratio;
	public uint family_max_member_count;
	public uint family_chat_list_count;
	public uint family_gun_request_show_time;
	public uint family_gun_request_cooltime;
	public uint family_gun_donation_common_limit;
	public uint family_gun_donation_rare_limit;
	public uint story_box_cooltime_sec;
	public uint story_replay_count_per_day;
	public uint family_max_level;
	public uint family_donatable_gun_grade;
	public uint family_donatable_gun_addon_grade;
	public uint family_point_common_gun;
	public uint family_point_rare_gun;
	public uint family_point_epic_gun;
	public uint family_point_common_gun_addon;
	public uint family_point_rare_gun_addon;
	public uint family_point_epic_gun_addon;
	public uint family_exp_common_gun;
	public uint family_exp_rare_gun;
	public uint family_exp_epic_gun;
	public uint family_exp_common_gun_addon;
	public uint family_exp_rare_gun_addon;
	public uint family_exp_epic_gun_addon;
	public uint sponsor_gun_refresh_gem;
	public uint sponsor_reward_count_per_day;
	public uint sponsor_reward_reset_gem;
	public DateTime MaxDateTime = new DateTime(2100, 12, 31);
	public uint ssn;
	public uint unit_forum_midx_qa;
	public uint unit_forum_midx_live;
	public bool ingame_hidereload;
	public bool emulator_no_battle;
	public ObscuredBool safe_ingame_hidereload;
	public int freebox_cooltime;
	public uint package_sponsor_play_count;
	public uint package_sponsor_popup_ratio;
	public uint package_sponsor_lose_my_ratio;
	public uint season_pass_reward_gem;
	public uint shop_package_time_check_value;
	public uint naver_plug_popup_on;
	public uint naver_plug_button_on;
	public uint last_star_count;
	public uint ad_tv_daily_limit_count;
	public float ad_tv_double_chance_ratio;
	public uint ad_box_cooltime_limit_count;
	public int ad_box_cooltime_reduce_sec;
	public uint gun_level_swap_level_condition;
	public int review_win_streak_condition;
	public int review_pvp_win_condition;
	public string review_pvp_league_condition_ids;
	public bool name_change_coupon_limit_flag;
	public uint family_fame_play_count;
	public uint gold_box_daily_limit_count;
	public string notice_url;
	public string ad_box_cooltime_except_ids;

	/// <summary>
	/// Must run after ParseJson; until it does, safe_ingame_hidereload keeps its old value and
	/// StartHideReload ignores a newly received ingame_hidereload.
	/// </summary>
	public void ConvertSafeVar()
	{
		safe_ingame_hidereload = ingame_hidereload;
	}

	public void ParseJson(JsonReader reader)
	{
		// Declared outside the loop, so when a token's Value is null the caught exception leaves
		// the previous key in strKey.
		string strKey = string.Empty;
		while (reader.Token != JsonToken.ObjectEnd)
		{
			if (reader.Token != JsonToken.ObjectStart)
			{
				try
				{
					strKey = reader.Value.ToString();
				}
				catch (NullReferenceException)
				{
				}
				
				// The name lookup is case-sensitive and finds public fields only; a key with no
				// such field assigns nothing, and the loop just advances one token.
				FieldInfo fieldInfo = GetType().GetField(strKey);

				if (fieldInfo != null)
				{
					// Builds JsonMapper.ToObject<T>(reader) with T set to the field's type, so the
					// reader consumes the value after the key and the result goes straight into
					// the field. Nothing here catches a mismatched value, so it throws out of
					// ParseJson.
					fieldInfo.SetValue(this, typeof(LitJson.JsonMapper).GetMethod("ToObject", 1, new[] { typeof(LitJson.JsonReader) }).MakeGenericMethod(fieldInfo.FieldType).Invoke(null, new object[] { reader }));
				}
			}
			// Moves to the next token until the ObjectEnd token ends the loop.
			reader.Read();
		}
	}

	public uint GetPvPBoxCoolTimeGem(TimeSpan leftTime)
	{
		// Charges per started 5-minute block, because adding 299 before dividing by 300 rounds up.
		// For example, 301 s gives (301 + 299) / 300 = 2 blocks, 300 s gives 1.99, truncated to 1,
		// and 0 s gives 0. The cast truncates before the multiplication.
		return (uint)((leftTime.TotalSeconds + 299.0) / 300.0) * league_pvp_box_cooltime_gem_per_5min;
	}

	public bool CheckNaverCafePopupOn()
	{
		// 언어 정보를 구한 후 한국이 아니면 플래그 분기
		ContryData data = MAFIA.mfLocaleInfo.GetContryData(Singleton.Singleton<NativeManager>.Instance.nativeController.NativeLocale.LanguageCode);
		// A missing country entry counts as non-Korean. For a Korean device language the popup is
		// always on and the server flag is ignored; otherwise any nonzero flag turns it on.
		if (data == null || data.deviceLanguageCode != MAFIA.LOCAL_DEVICE_LANGUAGE.ko)
		{
			return naver_plug_popup_on != 0;
		}
		return true;
	}

	public bool CheckNaverCafeButtonOn()
	{
		// 언어 정보를 구한 후 한국이 아니면 플래그 분기
		ContryData data = MAFIA.mfLocaleInfo.GetContryData(Singleton.Singleton<NativeManager>.Instance.nativeController.NativeLocale.LanguageCode);
		// Same rule as the popup check, but driven by naver_plug_button_on.
		if (data == null || data.deviceLanguageCode != MAFIA.LOCAL_DEVICE_LANGUAGE.ko)
		{
			return naver_plug_button_on != 0;
		}
		return true;
	}
}
