/*
 * Fills the battle-history screen with a user header (name and family mark) and grid cells that
 * each show two damage panels side by side. Damageinfo turns raw damage figures into fractions of
 * a total, DamageInfoGridCellData pairs two of them, and DamageInfoGridCell hands each one to a
 * DamageSummaryInfo panel or blanks the panel when its side is null. A panel's Init resets its
 * gauges and picks an icon and label from the damage type. It then starts two coroutines that grow
 * the total and car gauges toward the stored ratios, the car gauge after a fixed real-time delay.
 * DefsBattleHistory holds the shared gauge speed and delay.
 */
using UnityEngine;
using System.Collections;





public class BattleHistoryUserInfo : MonoBehaviour {
	public FamilyMarkButton familyButton;
	public UILabel userName;
	MasterData.WASObject_Family _curFamilyInfo;
	
	public void Init(string name, MasterData.WASObject_Family familyInfo)
	{
		userName.text = name;
		_curFamilyInfo = familyInfo;
		familyButton.Init(_curFamilyInfo);
	}
}

public class DamageInfoGridCell : GridCellBase
{
	public DamageSummaryInfo myInfo;
	public DamageSummaryInfo opponentInfo;

	DamageInfoGridCellData _curData;
	
	protected override void UpdateCellData(object data)
	{
		// The cast yields null for any other payload type, so the grid must pass a
		// DamageInfoGridCellData here.
		_curData = data as DamageInfoGridCellData;
		
		// Either side may be null; that panel is then reset to its blank state.
		if (_curData.playerInfo1 != null)
		{
			myInfo.Init(_curData.playerInfo1);
		}
		else
		{
			Blank(myInfo);
		}
		if (_curData.playerInfo2 != null)
		{
			opponentInfo.Init(_curData.playerInfo2);
		}
		else
		{
			Blank(opponentInfo);
		}
	}

	void Blank(DamageSummaryInfo info)
	{
		// Running gauge coroutines are stopped first, so an animation started for earlier data
		// cannot refill the gauges after they are zeroed below.
		info.StopAllCoroutines();
		info.actorTexture.gameObject.SetActive(false);
		info.carDamageSprite.gameObject.SetActive(false);
		info.summaryLabel.text = string.Empty;
		info.damageAmountLabel.text = string.Empty;
		info.damageGauge.value = 0;
		info.carDamageGauge.value = 0;
	}
}

public class Damageinfo
{
	public BattleHistoryUI.BattleHistoryType type;
	public uint id;
	public string summary = string.Empty;
	public float amount;
	public float totalRatio;
	public float carRatio;
	
	public Damageinfo(BattleHistoryUI.BattleHistoryType damageType, uint unitID, string sum, float amnt, float total, float car)
	{
		type = damageType;
		id = unitID;
		summary = sum;
		amount = amnt;
		// Both ratios are fractions of the same total. For example, amnt 300, car 120 and total
		// 1200 give totalRatio 0.25 and carRatio 0.1. A total of zero or less sets both to 0,
		// which DamageSummaryInfo treats as no damage to show.
		totalRatio = 0 < total ? amnt / total : 0;
		carRatio = 0 < total ? car / total : 0;
	}
}

public class DamageInfoGridCellData
{
	public Damageinfo playerInfo1;
	public Damageinfo playerInfo2;
	
	public DamageInfoGridCellData(Damageinfo p1, Damageinfo p2)
	{
		playerInfo1 = p1;
		playerInfo2 = p2;
	}
}

public class DamageSummaryInfo : MonoBehaviour
{
	public UITexture actorTexture;
	public UILabel summaryLabel;
	public UILabel damageAmountLabel;
	public UISlider damageGauge;
	public UISlider carDamageGauge;
	public UISprite carDamageSprite;
	
	/// <summary>
	/// These are the targets the gauge coroutines read when they start; Init overwrites them before
	/// starting those coroutines.
	/// </summary>
	float _carDamageRatio = 0;
	float _totalDamageRatio = 0;
	
	void Awake()
	{
		// The panel starts hidden and empty until Init supplies data.
		actorTexture.gameObject.SetActive(false);
		carDamageSprite.gameObject.SetActive(false);
		
		summaryLabel.text = string.Empty;
		damageAmountLabel.text = string.Empty;

		damageGauge.value = 0;
		carDamageGauge.value = 0;
	}
	
	public void Init(Damageinfo info)
	{
		// Coroutines started by name can be stopped by name. Stopping both here keeps a reused
		// panel from running two animations on the same gauge when Init is called again.
		StopCoroutine("_UpdateDamageGauge");
		StopCoroutine("_UpdateCarDamageGauge");
		actorTexture.gameObject.SetActive(true);
		carDamageSprite.gameObject.SetActive(true);
		
		damageGauge.value = 0;
		carDamageGauge.value = 0;
		
		_carDamageRatio = info.carRatio;
		_totalDamageRatio = info.totalRatio;
		
		// Types other than the two gun types and Damage_Skill leave the icon and the summary label
		// as they were.
		switch(info.type) {
			case BattleHistoryUI.BattleHistoryType.Damage_ShooterGun1:
			case BattleHistoryUI.BattleHistoryType.Damage_ShooterGun2:
				// Gun damage takes its icon from the reward table by gun id; if there is no entry,
				// the icon and label keep their previous content.
				MasterData.MasterRewardTable mR = MasterTable.Instance.GetMasterRewardInfo((uint)DefsReward.RewardType.GUN, info.id);
				if(mR != null) {
					actorTexture.mainTexture = mR.GetRewardIcon();
					
					if(info.type == BattleHistoryUI.BattleHistoryType.Damage_ShooterGun1) {
						summaryLabel.text = info.summary;
					}
					else if(info.type == BattleHistoryUI.BattleHistoryType.Damage_ShooterGun2) {
						summaryLabel.text = info.summary;
					}
				}
			break;

			case BattleHistoryUI.BattleHistoryType.Damage_Skill:
				MasterData.MasterSkill mS = Singleton<CSVManager>.Instance.skillTable.GetInfo(info.id);
				if(mS != null) {
					summaryLabel.text = Localization.Get(mS.LocalName);
					actorTexture.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(mS.Icon_AssetBundleName, mS.Icon, LoadedAssetType.SEIcon);
				}
			break;
			
		}
		
		// A zero ratio means Damageinfo had no positive total, so no gauge animation or amount
		// text is shown.
		if(0 < _totalDamageRatio) {
			carDamageSprite.type = UIBasicSprite.Type.Advanced;
			// When all damage is car damage, the car sprite draws both ends. Otherwise it draws
			// only the end on the side the gauge fills from. Fill directions other than these two
			// keep the sprite's previous settings.
			if(_totalDamageRatio == _carDamageRatio) {
				carDamageSprite.leftType = UIBasicSprite.AdvancedType.Sliced;
				carDamageSprite.rightType = UIBasicSprite.AdvancedType.Sliced;
			}
			else if(carDamageGauge.fillDirection == UIProgressBar.FillDirection.RightToLeft) {
				carDamageSprite.leftType = UIBasicSprite.AdvancedType.Invisible;
				carDamageSprite.rightType = UIBasicSprite.AdvancedType.Sliced;
			}
			else if(carDamageGauge.fillDirection == UIProgressBar.FillDirection.LeftToRight) {
				carDamageSprite.leftType = UIBasicSprite.AdvancedType.Sliced;
				carDamageSprite.rightType = UIBasicSprite.AdvancedType.Invisible;
			}
			
			// N0 rounds to a whole number with group separators, e.g. 12345.6 shows as 12,346 in a
			// culture that groups with commas.
			damageAmountLabel.text = info.amount.ToString("N0");

			StartCoroutine("_UpdateDamageGauge");
			StartCoroutine("_UpdateCarDamageGauge");
		}
		else {
			damageAmountLabel.text = string.Empty;
		}
	}
	
	IEnumerator _UpdateDamageGauge()
	{
		// The fill waits one frame before it starts.
		yield return null;
		float to = _totalDamageRatio;
		float time = 0;
		while(damageGauge.value < to) {
			// Unscaled time keeps the gauge moving even when Time.timeScale is 0. At 0.8 per
			// second, reaching a ratio of 0.4 takes 0.5 seconds, and Mathf.Min keeps the value
			// from passing the target.
			time += Time.unscaledDeltaTime;
			damageGauge.value = Mathf.Min(BattleHistoryUI.DefsBattleHistory.gaugeSpeed * time, to);
			yield return null;
		}
		damageGauge.value = to;
	}
	
	IEnumerator _UpdateCarDamageGauge()
	{
		// This real-time wait lets the total gauge start filling before the car gauge, which then
		// fills at the same speed.
		yield return new WaitForSecondsRealtime(BattleHistoryUI.DefsBattleHistory.updateCarDamageDelayTime);
		float to = _carDamageRatio;
		float time = 0;
		while(carDamageGauge.value < to) {
			time += Time.unscaledDeltaTime;
			carDamageGauge.value = Mathf.Min(BattleHistoryUI.DefsBattleHistory.gaugeSpeed * time, to);
			yield return null;
		}
		carDamageGauge.value = to;
	}
}

namespace BattleHistoryUI
{
	public class DefsBattleHistory
	{
		/// <summary>
		/// Fill rate as a fraction of a full gauge per real-time second, so a full gauge takes 1.25
		/// seconds.
		/// </summary>
		public const float gaugeSpeed = 0.8f;
		/// <summary>
		/// Seconds of real time before the car damage gauge starts filling.
		/// </summary>
		public const float updateCarDamageDelayTime = 1.5f;
		
		public const uint grenadeSkill = 101;
		public const uint driverSkill = 1901;
		public const uint engineSkill = 99999; // 정의되어 있지 않음
	}
}
