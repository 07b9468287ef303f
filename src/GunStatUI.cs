/*
 * Fills a gun stat panel from either an owned gun record (WAS_GunInfo) or a master table entry,
 * and renders each main stat with optional added and level-up parts. Either UpdateGunStat overload
 * loads the name, category, rarity, base values and added values, nulls the other source, and then
 * redraws every stat label. InitLevelUpGunStat zeroes the level-up deltas. UpdateLevelUpGunStat
 * computes them against the current base values, so it must follow an UpdateGunStat call. The
 * tooltip handlers build a breakdown from the owned record and do nothing when the panel was
 * filled from master data.
 */
using UnityEngine;
using System.Text;
using System.Globalization;

public class GunStatUI : MonoBehaviour {
	public UILabel	labelLevel;
	public UILabel	labelGunName;
	public UILabel	labelCategory;
	public UILabel	labelGrade;
	public	SpriteGradeColorArray spriteGunTier;

	/// <summary>
	/// Both arrays are indexed by GunMainStatType and need at least COUNT entries, because
	/// _UpdateStatLabel reads every index and the tooltip handlers anchor at fixed indices 0 to 7.
	/// </summary>
	public UILabel[]	labelStat;
	public UILabel[]	labelStatName;

	/// <summary>
	/// A stat's name and value switch to the Upgrade colors only when its added value is above
	/// zero.
	/// </summary>
	public Color		colorStatName;
	public Color		colorStatNameUpgrade;
	public Color		colorStat;
	public Color		colorStatUpgrade;

	/// <summary>
	/// The UpdateGunStat overload called last sets one of these and nulls the other, so the tooltip
	/// handlers can tell whether an owned record is on screen.
	/// </summary>
	private MasterData.WAS_GunInfo			_gunWASInfo;
	private MasterData.MasterGunInfo		_gunMasterInfo;

	/// <summary>
	/// These per-stat buffers are indexed by GunMainStatType and reused across calls, so
	/// _levelUpStats keeps its old deltas until InitLevelUpGunStat or UpdateLevelUpGunStat
	/// overwrites them.
	/// </summary>
	private float[]		_baseStats = new float[(int)GunMainStatType.COUNT];
	private float[]		_addStats = new float[(int)GunMainStatType.COUNT];
	private float[]		_levelUpStats = new float[(int)GunMainStatType.COUNT];

	public void UpdateGunStat(MasterData.WAS_GunInfo gunInfo)
	{
		_gunWASInfo = gunInfo;
		_gunMasterInfo = null;

		labelGunName.text = gunInfo.GetGunName();
		if (null != labelLevel)
		{
			// At max level, the level label shows a fixed localized text instead of the number.
			if (gunInfo.IsMaxLevel)
			{
				labelLevel.text = Localization.Get("Label_Max_Level");
			}
			else
			{
				labelLevel.text = Localization.Format("CODE_LEVEL", gunInfo.gun_level);
			}
		}
		labelCategory.text = Localization.Get(string.Format("Label_Gun_Category_{0}", gunInfo.MasterGun.Category));
		labelGrade.text = Localization.Get(string.Format("Label_Gun_Rarity_{0}", gunInfo.MasterGun.Rarity_TGunRarity_ID));
		// The sprite grade is the rarity ID minus one, so rarity 1 selects grade 0.
		spriteGunTier.SetGrade(gunInfo.MasterGun.Rarity_TGunRarity_ID - 1);

		// Stability is read straight from the master row, while the other stats go through the
		// record's base stat lookup.
		_baseStats[(int)GunMainStatType.DAMAGE] = _gunWASInfo.GetBaseStat(GunStatType.DAMAGE);
		_baseStats[(int)GunMainStatType.STABILITY] = _gunWASInfo.MasterGun.Stability;
		_baseStats[(int)GunMainStatType.MAGAZINE_SIZE] = _gunWASInfo.GetBaseStat(GunStatType.MAGAZINE_SIZE);
		_baseStats[(int)GunMainStatType.FIRERATE] = _gunWASInfo.GetBaseStat(GunStatType.FIRERATE);
		_baseStats[(int)GunMainStatType.PIERCING] = _gunWASInfo.GetBaseStat(GunStatType.PIERCING);

		_baseStats[(int)GunMainStatType.HEAD_SHOT_MULTIPLIER] = _gunWASInfo.GetBaseStat(GunStatType.HEAD_SHOT_MULTIPLIER);
		_baseStats[(int)GunMainStatType.CRITICAL_MULTIPLIER] = _gunWASInfo.GetBaseStat(GunStatType.CRITICAL_MULTIPLIER);
		_baseStats[(int)GunMainStatType.CRITICAL_ODDS] = _gunWASInfo.GetBaseStat(GunStatType.CRITICAL_ODDS);

		_addStats[(int)GunMainStatType.DAMAGE] = _gunWASInfo.GetAddedStat(GunStatType.DAMAGE);
		// Stability has no added part, so it never gets the upgrade coloring.
		_addStats[(int)GunMainStatType.STABILITY] = 0;
		_addStats[(int)GunMainStatType.MAGAZINE_SIZE] = _gunWASInfo.GetAddedStat(GunStatType.MAGAZINE_SIZE);
		_addStats[(int)GunMainStatType.FIRERATE] = _gunWASInfo.GetAddedStat(GunStatType.FIRERATE);
		_addStats[(int)GunMainStatType.PIERCING] = _gunWASInfo.GetAddedStat(GunStatType.PIERCING);
		_addStats[(int)GunMainStatType.HEAD_SHOT_MULTIPLIER] = _gunWASInfo.GetAddedStat(GunStatType.HEAD_SHOT_MULTIPLIER);
		_addStats[(int)GunMainStatType.CRITICAL_MULTIPLIER] = _gunWASInfo.GetAddedStat(GunStatType.CRITICAL_MULTIPLIER);
		_addStats[(int)GunMainStatType.CRITICAL_ODDS] = _gunWASInfo.GetAddedStat(GunStatType.CRITICAL_ODDS);

		_UpdateStatLabel();
	}

	public void UpdateGunStat(MasterData.MasterGunInfo masterInfo)
	{
		_gunMasterInfo = masterInfo;
		_gunWASInfo = null;

		labelGunName.text = _gunMasterInfo.GetLocalName();
		if (null != labelLevel)
		{
			// Master data has no owned level, so level 1 is always shown.
			labelLevel.text = Localization.Format("CODE_LEVEL", 1);
		}
		labelCategory.text = Localization.Get(string.Format("Label_Gun_Category_{0}", masterInfo.Category));
		labelGrade.text = Localization.Get(string.Format("Label_Gun_Rarity_{0}", masterInfo.Rarity_TGunRarity_ID));
		spriteGunTier.SetGrade(masterInfo.Rarity_TGunRarity_ID - 1);

		_baseStats[(int)GunMainStatType.DAMAGE] = masterInfo.Damage;
		_baseStats[(int)GunMainStatType.STABILITY] = masterInfo.Stability;
		_baseStats[(int)GunMainStatType.MAGAZINE_SIZE] = masterInfo.MagazineSize;
		_baseStats[(int)GunMainStatType.FIRERATE] = masterInfo.Firerate;
		_baseStats[(int)GunMainStatType.PIERCING] = masterInfo.Piercing;

		_baseStats[(int)GunMainStatType.HEAD_SHOT_MULTIPLIER] = masterInfo.HeadMultiplier;
		_baseStats[(int)GunMainStatType.CRITICAL_MULTIPLIER] = masterInfo.CriMultiplier;
		_baseStats[(int)GunMainStatType.CRITICAL_ODDS] = masterInfo.CriOdds;

		// A master entry carries no bonuses, so every added value is zero and every stat keeps the
		// plain colors.
		_addStats[(int)GunMainStatType.DAMAGE] = 0;
		_addStats[(int)GunMainStatType.STABILITY] = 0;
		_addStats[(int)GunMainStatType.MAGAZINE_SIZE] = 0;
		_addStats[(int)GunMainStatType.FIRERATE] = 0;
		_addStats[(int)GunMainStatType.PIERCING] = 0;
		_addStats[(int)GunMainStatType.HEAD_SHOT_MULTIPLIER] = 0;
		_addStats[(int)GunMainStatType.CRITICAL_MULTIPLIER] = 0;
		_addStats[(int)GunMainStatType.CRITICAL_ODDS] = 0;

		_UpdateStatLabel();

	}

	/// <summary>
	/// Call this before showing a gun with no preview, because neither UpdateGunStat overload
	/// clears the previous deltas. It does not redraw the labels itself.
	/// </summary>
	public void InitLevelUpGunStat()
	{
		_levelUpStats[(int)GunMainStatType.DAMAGE] = 0;
		_levelUpStats[(int)GunMainStatType.STABILITY] = 0;
		_levelUpStats[(int)GunMainStatType.MAGAZINE_SIZE] = 0;
		_levelUpStats[(int)GunMainStatType.FIRERATE] = 0;
		_levelUpStats[(int)GunMainStatType.PIERCING] = 0;
		_levelUpStats[(int)GunMainStatType.HEAD_SHOT_MULTIPLIER] = 0;
		_levelUpStats[(int)GunMainStatType.CRITICAL_MULTIPLIER] = 0;
		_levelUpStats[(int)GunMainStatType.CRITICAL_ODDS] = 0;
	}

	public void UpdateLevelUpGunStat(MasterData.MasterGunInfo levelUpGun)
	{
		// Each delta is the target row's value minus the current base. For example, a base damage
		// of 100 and a level-up row damage of 120 gives +20. A delta of zero or less is left out
		// of the text.
		_levelUpStats[(int)GunMainStatType.DAMAGE] = levelUpGun.Damage - _baseStats[(int)GunMainStatType.DAMAGE];
		_levelUpStats[(int)GunMainStatType.STABILITY] = levelUpGun.Stability - _baseStats[(int)GunMainStatType.STABILITY];
		_levelUpStats[(int)GunMainStatType.MAGAZINE_SIZE] = levelUpGun.MagazineSize - _baseStats[(int)GunMainStatType.MAGAZINE_SIZE];
		_levelUpStats[(int)GunMainStatType.FIRERATE] = levelUpGun.Firerate - _baseStats[(int)GunMainStatType.FIRERATE];
		_levelUpStats[(int)GunMainStatType.PIERCING] = levelUpGun.Piercing - _baseStats[(int)GunMainStatType.PIERCING];
		_levelUpStats[(int)GunMainStatType.HEAD_SHOT_MULTIPLIER] = levelUpGun.HeadMultiplier - _baseStats[(int)GunMainStatType.HEAD_SHOT_MULTIPLIER];
		_levelUpStats[(int)GunMainStatType.CRITICAL_MULTIPLIER] = levelUpGun.CriMultiplier - _baseStats[(int)GunMainStatType.CRITICAL_MULTIPLIER];
		_levelUpStats[(int)GunMainStatType.CRITICAL_ODDS] = levelUpGun.CriOdds - _baseStats[(int)GunMainStatType.CRITICAL_ODDS];

		_UpdateStatLabel();
	}

	private void _UpdateStatLabel()
	{

		// Head shot multiplier, critical multiplier and critical odds are formatted as
		// percentages, and the other stats as whole numbers.
		for (int i = 0; i < (int)GunMainStatType.COUNT; i++)
		{
			if (i == (int)GunMainStatType.HEAD_SHOT_MULTIPLIER ||
				i == (int)GunMainStatType.CRITICAL_MULTIPLIER ||
				i == (int)GunMainStatType.CRITICAL_ODDS)
			{
				_UpdateStat(labelStat[i], labelStatName[i], _baseStats[i], _addStats[i], _levelUpStats[i], true);
			}
			else
			{
				_UpdateStat(labelStat[i], labelStatName[i], _baseStats[i], _addStats[i], _levelUpStats[i], false);
			}
		}
	}

	private void _UpdateStat(UILabel statLabel, UILabel statNameLabel, float stat, float addStat, float levelUpStat, bool isPercentValue)
	{
		// Builds the value text with NGUI color markup in three parts: the base value, then the
		// added part when above zero, then the level-up part in parentheses when above zero.
		StringBuilder tStatValue = new StringBuilder();
        // With invariant culture, P1 multiplies by 100 and keeps one decimal, so 0.25 shows as
        // "25.0 %". N0 rounds to a whole number with group separators, so 1234.6 shows as "1,235".
        tStatValue.Append(isPercentValue ? stat.ToString("P1", CultureInfo.InvariantCulture) : stat.ToString("N0", CultureInfo.InvariantCulture));

		// The colors are reset first, so a label reused for a stat with no bonus drops the upgrade
		// colors from an earlier gun.
		statNameLabel.color = colorStatName;
		statLabel.color = colorStat;
        if (addStat > 0f)
		{
			tStatValue.Append("[c][ff9040] +");
            tStatValue.Append(isPercentValue ? addStat.ToString("P1", CultureInfo.InvariantCulture) : addStat.ToString("N0", CultureInfo.InvariantCulture));
			tStatValue.Append("[/c]");
			statNameLabel.color = colorStatNameUpgrade;
			statLabel.color = colorStatUpgrade;
		}

        // Level-up deltas only add text and never change the label colors.
        if (levelUpStat > 0f)
		{
			tStatValue.Append("[c][70B8B0] (+");
            tStatValue.Append(isPercentValue ? levelUpStat.ToString("P1", CultureInfo.InvariantCulture) : levelUpStat.ToString("N0", CultureInfo.InvariantCulture));
			tStatValue.Append(")[/c]");
		}

		statLabel.text = tStatValue.ToString();
	}

	/// <summary>
	/// Builds a tooltip from the owned record. It holds the stat name, a line with the gun name,
	/// level and stat value, one line per positive bonus source, and for some stats a description
	/// paragraph. It dereferences _gunWASInfo, so callers must make sure it is set.
	/// </summary>
	private string _GetToolTipMsg(GunMainStatType mainStatType, bool isPercentValue)
	{
		StringBuilder msg = new StringBuilder();
		// The two color entries are localized strings appended before and after the stat name,
		// which is taken from the on-screen name label.
		msg.Append(Localization.Get("Label_ToolTip_Stat_Name_Color"));
		string statName = labelStatName[(int)mainStatType].text;
		// Count is the fallback value. Stability maps to no GunStatType and keeps it, which is why
		// stability takes the separate branch below.
		GunStatType statType = GunStatType.Count;

		switch (mainStatType)
		{
			case GunMainStatType.DAMAGE:
				statType = GunStatType.DAMAGE;
				break;
			case GunMainStatType.STABILITY:
				break;
			case GunMainStatType.MAGAZINE_SIZE:
				statType = GunStatType.MAGAZINE_SIZE;
				break;
			case GunMainStatType.FIRERATE:
				statType = GunStatType.FIRERATE;
				break;
			case GunMainStatType.PIERCING:
				statType = GunStatType.PIERCING;
				break;
			case GunMainStatType.HEAD_SHOT_MULTIPLIER:
				statType = GunStatType.HEAD_SHOT_MULTIPLIER;
				break;
			case GunMainStatType.CRITICAL_MULTIPLIER:
				statType = GunStatType.CRITICAL_MULTIPLIER;
				break;
			case GunMainStatType.CRITICAL_ODDS:
				statType = GunStatType.CRITICAL_ODDS;
				break;
		}

		msg.Append(statName); 
		msg.Append(Localization.Get("Label_ToolTip_Stat_Value_Color"));

		if (mainStatType != GunMainStatType.STABILITY)
		{
			msg.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Stat_Level",
				_gunWASInfo.GetGunName(),
				_gunWASInfo.gun_level,
				statName,
				_gunWASInfo.gun_stats.GetGunStat(statType).ToString(isPercentValue ? "P1" : "N0")));

			// Each bonus source (company, talent, add-on, family) adds its own line only when its
			// value is positive, so a zero bonus leaves no line.
			float bustVal = _gunWASInfo.gun_bonus_stats.GetGunStat(statType);
			if (bustVal > 0)
				msg.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Company_Bonus", bustVal.ToString(isPercentValue ? "P1" : "N0")));

			bustVal = _gunWASInfo.talent_bonus_stats.GetGunStat(statType);
			if (bustVal > 0)
				msg.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Talent_Bonus", bustVal.ToString(isPercentValue ? "P1" : "N0")));

			bustVal = _gunWASInfo.gun_addon_stats.GetGunStat(statType);
			if (bustVal > 0)
				msg.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Gun_AddOn_Bonus", bustVal.ToString(isPercentValue ? "P1" : "N0")));

			bustVal = _gunWASInfo.family_bonus_stats.GetGunStat(statType);
			if (bustVal > 0)
				msg.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Family_Bonus", bustVal.ToString(isPercentValue ? "P1" : "N0")));			
		}
		else
		{
			// Stability shows only the master row's value, with no bonus breakdown.
			msg.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Stat_Level",
				_gunWASInfo.GetGunName(),
				_gunWASInfo.gun_level,
				statName,
				_gunWASInfo.MasterGun.Stability.ToString(isPercentValue ? "P1" : "N0")));
		}

		// Only stability, piercing, critical multiplier and critical odds get a description
		// paragraph, placed after a blank line.
		switch (mainStatType)
		{
			case GunMainStatType.STABILITY:
				msg.Append("\n\n");
				msg.Append(Localization.Get("Label_StatsDesc_GunStabil"));
				break;
			case GunMainStatType.PIERCING:
				msg.Append("\n\n");
				msg.Append(Localization.Get("Label_StatsDesc_GunPier"));
				break;
			case GunMainStatType.CRITICAL_MULTIPLIER:
				msg.Append("\n\n");
				msg.Append(Localization.Get("Label_StatsDesc_CriDamage"));
				break;
			case GunMainStatType.CRITICAL_ODDS:
				msg.Append("\n\n");
				msg.Append(Localization.Get("Label_StatsDesc_CriRate"));
				break;
		}

		return msg.ToString();
	}

    /// <summary>
    /// Each tooltip handler returns early when no owned record is shown, which is the case after
    /// the master-data overload. Each anchors its popup centered on a fixed labelStatName index.
    /// </summary>
    public void OnTooltipDamage()
	{
		if (null == _gunWASInfo)
			return;

		TooltipPopupData tooltip = new TooltipPopupData(_GetToolTipMsg(GunMainStatType.DAMAGE, false), labelStatName[0].transform.position, NGUIText.Alignment.Center);
		PopupManager.Open<TooltipPopup>(tooltip);
	}

	/// <summary>
	/// Shows the stability tooltip, anchored at labelStatName[1], formatted as a whole number.
	/// </summary>
	public void OnTooltipDecrement()
	{
		if (null == _gunWASInfo)
			return;

		TooltipPopupData tooltip = new TooltipPopupData(_GetToolTipMsg(GunMainStatType.STABILITY, false), labelStatName[1].transform.position, NGUIText.Alignment.Center);
		PopupManager.Open<TooltipPopup>(tooltip);
	}

	public void OnTooltipMagazine()
	{
		if (null == _gunWASInfo)
			return;

		TooltipPopupData tooltip = new TooltipPopupData(_GetToolTipMsg(GunMainStatType.MAGAZINE_SIZE, false), labelStatName[2].transform.position, NGUIText.Alignment.Center);
		PopupManager.Open<TooltipPopup>(tooltip);
	}

	public void OnTooltipFirerate()
	{
		if (null == _gunWASInfo)
			return;

		TooltipPopupData tooltip = new TooltipPopupData(_GetToolTipMsg(GunMainStatType.FIRERATE, false), labelStatName[3].transform.position, NGUIText.Alignment.Center);
		PopupManager.Open<TooltipPopup>(tooltip);
	}

	public void OnTooltipPierce()
	{
		if (null == _gunWASInfo)
			return;

		TooltipPopupData tooltip = new TooltipPopupData(_GetToolTipMsg(GunMainStatType.PIERCING, false), labelStatName[4].transform.position, NGUIText.Alignment.Center);
		PopupManager.Open<TooltipPopup>(tooltip);
	}

	public void OnTooltipHeadDamage()
	{
		if (null == _gunWASInfo)
			return;

		TooltipPopupData tooltip = new TooltipPopupData(_GetToolTipMsg(GunMainStatType.HEAD_SHOT_MULTIPLIER, true), labelStatName[5].transform.position, NGUIText.Alignment.Center);
		PopupManager.Open<TooltipPopup>(tooltip);
	}

	public void OnTooltipCriticalDamage()
	{
		if (null == _gunWASInfo)
			return;

		TooltipPopupData tooltip = new TooltipPopupData(_GetToolTipMsg(GunMainStatType.CRITICAL_MULTIPLIER, true), labelStatName[6].transform.position, NGUIText.Alignment.Center);
		PopupManager.Open<TooltipPopup>(tooltip);
	}

	public void OnTooltipCriticalRatio()
	{
		if (null == _gunWASInfo)
			return;

		TooltipPopupData tooltip = new TooltipPopupData(_GetToolTipMsg(GunMainStatType.CRITICAL_ODDS, true), labelStatName[7].transform.position, NGUIText.Alignment.Center);
		PopupManager.Open<TooltipPopup>(tooltip);
	}

	/// <summary>
	/// Closes the TooltipPopup opened by the handlers above.
	/// </summary>
	public void OnCloseTooltip()
	{
		PopupManager.Close<TooltipPopup>();
	}

}
