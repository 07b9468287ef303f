/*
 * Shows the result of a gun level-up. OnOpenEnter reads the GunLevelUpPopupData, loads the gun's
 * current record, refreshes one reused icon and hides every result section. PlayCountUp then
 * reveals damage, fire rate, stability and piercing in turn, each counted from its value at the
 * previous level. It then pauses on waitGunCompany until OnPassGunCompany or the back button
 * clears it. If the current level is in the gun's skill level list, it shows the skill change and
 * pauses again. Finally it plays the company friendship change or shows the max-level notice, with
 * the music turned down for the whole sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunLevelUpPopup : PopupBase
{
	public GunIcon prefabGunIcon;
	public Transform pivotGunIcon;
	public UILabel labelDamage;
	public UILabel labelStability;
	public UILabel labelArmorPierce;
	public UILabel labelFirerate;

	public UILabel labelDamageAdd;
	public UILabel labelStabilityAdd;
	public UILabel labelArmorPierceAdd;
	public UILabel labelFirerateAdd;
	public GameObject objectDamage;
	public GameObject objectDecrement;
	public GameObject objectMagazine;
	public GameObject objectFirerate;

	/// <summary>
	/// timeStatWait is the pause before each stat. timeStatUp, countBounce and scaleBounce are
	/// passed to Util.BounceLabel for the count-up itself.
	/// </summary>
	public float timeStatUp;
	public float timeStatWait;
	public int countBounce;
	public Vector3 scaleBounce;

	public GameObject objectGunStat;
	public GunSkillUI gunSkill;

	public GunCompany gunCompany;

	public GameObject objectMaxCompanyLevel;

	private MasterData.WAS_GunInfo currentGunInfo;
	private GunIcon loadedGunIcon;
	/// <summary>
	/// Polled by PlayCountUp: it is set true to pause the sequence and cleared by OnPassGunCompany
	/// to let it continue.
	/// </summary>
	private bool waitGunCompany = false;

	private GunLevelUpPopupData _levelUpdata;

	public override void OnOpenEnter (object data, System.Action callback)
	{
		// The as cast yields null for any other data type, and the next line then dereferences it,
		// so this popup must be opened with GunLevelUpPopupData.
		_levelUpdata = data as GunLevelUpPopupData;
		currentGunInfo = Singleton.Singleton<LocalUserData>.Instance.GetGunInfo (_levelUpdata.gunMasterID);
		LoadResource ();

		objectDamage.SetActive (false);
		objectDecrement.SetActive (false);
		objectMagazine.SetActive (false);
		objectFirerate.SetActive (false);
		objectGunStat.SetActive (false);
		gunSkill.gameObject.SetActive (false);
		gunCompany.gameObject.SetActive (false);
		objectMaxCompanyLevel.SetActive (false);

		base.OnOpenEnter (data, callback);
	}

	void LoadResource ()
	{
		// The icon is instantiated under the pivot only once and reused on later openings.
		if (loadedGunIcon == null) {
			loadedGunIcon = PluginUtil.Instantiate (prefabGunIcon, pivotGunIcon);
		}
		MasterData.WAS_GunInfo _info = Singleton.Singleton<LocalUserData>.Instance.GetGunInfo (currentGunInfo.gun_master_id);
		loadedGunIcon.UpdateGunIcon (_info);
	}

	void CountUp ()
	{
		StartCoroutine (PlayCountUp ());
	}

	System.Collections.IEnumerator PlayCountUp ()
	{
		Singleton.Singleton<SoundManager>.Instance.BGM.VolumeDown (true);

		labelDamageAdd.gameObject.SetActive (false);
		labelStabilityAdd.gameObject.SetActive (false);
		labelArmorPierceAdd.gameObject.SetActive (false);
		labelFirerateAdd.gameObject.SetActive (false);
		objectGunStat.SetActive (true);

		MasterData.MasterGunInfo _prevGun = MasterTable.Instance.GetMasterGunInfo (currentGunInfo.gun_master_id, _levelUpdata.prevGunLevel);

		// Each stat follows the same pattern: show the previous-level value, wait, then count up
		// and show the gain only if the current value is higher. With a previous damage of 100 and
		// a current one of 120, BounceLabel starts at 100 with a difference of 20, and the gain
		// reads "+20". An equal or lower value shows no gain.
		float _diffStat = currentGunInfo.GetBaseStat (GunStatType.DAMAGE) - _prevGun.Damage;
		float _startStat = _prevGun.Damage;
		objectDamage.SetActive (true);
		labelDamage.text = _startStat.ToString ();
		yield return new WaitForSeconds (timeStatWait);
		if (_diffStat > 0) {
			yield return StartCoroutine (Util.BounceLabel (timeStatUp, countBounce, labelDamage, scaleBounce, _startStat, _diffStat));
			labelDamageAdd.gameObject.SetActive (true);
			labelDamageAdd.text = string.Format ("+{0}", _diffStat);
		}

		_diffStat = currentGunInfo.GetBaseStat (GunStatType.FIRERATE) - _prevGun.Firerate;
		_startStat = _prevGun.Firerate;
		objectFirerate.SetActive (true);
		labelFirerate.text = _startStat.ToString ();
		yield return new WaitForSeconds (timeStatWait);
		if (_diffStat > 0) {
			yield return StartCoroutine (Util.BounceLabel (timeStatUp, countBounce, labelFirerate, scaleBounce, _startStat, _diffStat));
			labelFirerateAdd.gameObject.SetActive (true);
			labelFirerateAdd.text = string.Format ("+{0}", _diffStat);
		}

		// Stability is read from MasterGun directly, whereas the other three stats go through
		// GetBaseStat.
		_diffStat = currentGunInfo.MasterGun.Stability - _prevGun.Stability;
		_startStat = _prevGun.Stability;
		objectDecrement.SetActive (true);
		labelStability.text = _startStat.ToString ();
		yield return new WaitForSeconds (timeStatWait);
		if (_diffStat > 0) {
			yield return StartCoroutine (Util.BounceLabel (timeStatUp, countBounce, labelStability, scaleBounce, _startStat, _diffStat));
			labelStabilityAdd.gameObject.SetActive (true);
			labelStabilityAdd.text = string.Format ("+{0}", _diffStat);
		}

		_diffStat = currentGunInfo.GetBaseStat (GunStatType.PIERCING) - _prevGun.Piercing;
		_startStat = _prevGun.Piercing;
		objectMagazine.SetActive (true);
		labelArmorPierce.text = _startStat.ToString ();
		yield return new WaitForSeconds (timeStatWait);
		if (_diffStat > 0) {
			yield return StartCoroutine (Util.BounceLabel (timeStatUp, countBounce, labelArmorPierce, scaleBounce, _startStat, _diffStat));
			labelArmorPierceAdd.gameObject.SetActive (true);
			labelArmorPierceAdd.text = string.Format ("+{0}", _diffStat);
		}

		// Waits here, one frame at a time, until OnPassGunCompany clears the flag.
		waitGunCompany = true;

		while (waitGunCompany) {
			yield return null;
		}

		objectGunStat.SetActive (false);
		// The dictionary indexer throws if this gun id has no entry in the classified skill-level
		// table.
		List<uint> levels = MasterTableClassified.Instance.player_gun_skillLevel_classified [currentGunInfo.gun_master_id];
		// The skill change is shown only when the current level is one of the listed skill levels,
		// and the sequence then pauses on the flag again.
		if (levels.Contains (currentGunInfo.gun_level)) {
			gunSkill.gameObject.SetActive (true);
			gunSkill.UpdateSKillChange (currentGunInfo.MasterGun, _prevGun);
			waitGunCompany = true;

			while (waitGunCompany) {
				yield return null;
			}
		}
		// Below the maximum company level, the friendship gain is animated from the previous level
		// and points. At the maximum, only the max-level notice is shown.
		if (_levelUpdata.prevCompanyLevel != Singleton.Singleton<GlobalValue>.Instance.gun_company_friendship_max_level) {
			gunCompany.gameObject.SetActive (true);
			yield return StartCoroutine (gunCompany.PlayGunCompanyFriendshipChange (currentGunInfo.MasterGun.Company_TGunCompany_ID, _levelUpdata.prevCompanyLevel, _levelUpdata.prevFriendshipPoint, _levelUpdata.increaseFriendshipPoint));
		} else {
			objectMaxCompanyLevel.SetActive (true);
		}

		// Restores the music lowered at the start; this runs only if the coroutine reaches its
		// end.
		Singleton.Singleton<SoundManager>.Instance.BGM.VolumeDown (false);
	}

	public void OnPassGunCompany ()
	{
		waitGunCompany = false;
	}

    /// <summary>
    /// Releases any pending pause before closing, so a waiting PlayCountUp is not left on its flag.
    /// </summary>
    public override void OnEventCustomBackBtn()
    {
        base.OnEventCustomBackBtn();

        if (waitGunCompany)
        {
            OnPassGunCompany();
        }

        Close();
    }
}

/// <summary>
/// Values captured before the level-up; PlayCountUp compares them with the gun's current record to
/// find what changed.
/// </summary>
public class GunLevelUpPopupData
{
	public uint gunMasterID;
    public uint prevGunLevel;
	public uint increaseFriendshipPoint;
	public uint prevCompanyLevel;
	public uint prevFriendshipPoint;

    /// <summary>
    /// 기본 생성자
    /// </summary>
    /// <param name="gunmasterid">총 마스터 id</param>
    /// <param name="prev_gun_level">이전 강화 단계</param>
    /// <param name="increasefriendshippoint">추가된 친밀도</param>
	/// <param name="prev_company_level">이전 회사 레벨</param>
	/// <param name="prev_friendship_point">이전 친밀도</param>
	public GunLevelUpPopupData(uint gunmasterid, uint prev_gun_level, uint increasefriendshippoint, uint prev_company_level, uint prev_friendship_point)
    {
        gunMasterID = gunmasterid;
        prevGunLevel = prev_gun_level;
		increaseFriendshipPoint = increasefriendshippoint;
		prevCompanyLevel = prev_company_level;
		prevFriendshipPoint = prev_friendship_point;
    }
}
