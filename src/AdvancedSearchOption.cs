/*
 * Holds the filter state for an advanced family search and keeps its widgets in step with it. The
 * filters are a member-count bracket, a minimum fame value, a region code and an open-or-closed
 * join flag. Each step button changes one field and clamps it to its range. It then calls the
 * matching Update method, which rewrites the label and disables whichever button would push past a
 * limit. OnEnable redraws the member and fame widgets from the current fields and fills in the
 * master default region when none is set, so chosen values persist when the panel is reopened.
 */
using UnityEngine;

public class AdvancedSearchOption : MonoBehaviour {
	public enum AvailableJoinType {
		True = 1,
		False = 2,
	}

	public enum SearchMemberCondition {
		None = 0,
		UnderTen,		// ~ 10
		TenToTwenty,	// 11 ~ 20
		TwentyToThirty,	// 21 ~ 30
		ThirtyToForty,	// 31 ~ 40
		OverForty,		// 41 ~
	}

	/// <summary>
	/// Step size for both fame buttons. With the defaults of 200 and a 3000 cap, fame moves 0, 200,
	/// … 3000 in fifteen presses.
	/// </summary>
	public int searchFameConditionIncrement = 200;

	public UIInput keywordInput;

	public UILabel memberCount;
	public UIButton incrementMemberConditionBtn;
	public UIButton decrementMemberConditionBtn;
	[HideInInspector] public SearchMemberCondition memberCondition = SearchMemberCondition.UnderTen;

	public UILabel fameCondtion;
	public UIButton increseFameConditionBtn;
	public UIButton decreseFameConditionBtn;
	[HideInInspector] public int fameCondition = 0;
	public int maxFameCondition = 3000;

	public UILabel familyRegion;
	[HideInInspector] public string regionCode = string.Empty;

	public ObjectSelector typeSelector;

	[HideInInspector] public AvailableJoinType availableJoin = AvailableJoinType.True;

	public void OnEnable() {
		UpdateMemberCondition();
		UpdateFameCondtion();
		UpdateRegionCode();
	}

	public void IncreseMemberCondition() {
		memberCondition += 1;
		// Enum arithmetic: OverForty is 5, so a press at OverForty gives 6, which the Min clamps
		// back to 5.
		memberCondition = (SearchMemberCondition)Mathf.Min((int)memberCondition, (int)SearchMemberCondition.OverForty);
		UpdateMemberCondition();
	}

	public void DecreseMemberCondition() {
		memberCondition -= 1;
		// From UnderTen (1) a decrement reaches None (0) and is clamped back, so these buttons
		// never select None.
		memberCondition = (SearchMemberCondition)Mathf.Max((int)memberCondition, (int)SearchMemberCondition.UnderTen);
		UpdateMemberCondition();
	}

	private void UpdateMemberCondition() {
		incrementMemberConditionBtn.isEnabled = true;
		decrementMemberConditionBtn.isEnabled = true;
		switch(memberCondition) {
			case SearchMemberCondition.UnderTen: {
				memberCount.text = "~ 10";
				decrementMemberConditionBtn.isEnabled = false;
				break;
			}
			case SearchMemberCondition.TenToTwenty: {
				memberCount.text = "11 ~ 20";
				break;
			}
			case SearchMemberCondition.TwentyToThirty: {
				memberCount.text = "21 ~ 30";
				break;
			}
			case SearchMemberCondition.ThirtyToForty: {
				memberCount.text = "31 ~ 40";
				break;
			}
			case SearchMemberCondition.OverForty: {
				memberCount.text = "41 ~";
				incrementMemberConditionBtn.isEnabled = false;
				break;
			}
		}
	}

	public void IncreseFameCondtion() {
		fameCondition += searchFameConditionIncrement;
		// Example: at 2900 a press gives 3100, which is clamped to 3000, and UpdateFameCondtion
		// then disables the increase button.
		fameCondition = Mathf.Min(fameCondition, maxFameCondition);
		UpdateFameCondtion();
	}

	public void DecreseFameCondtion() {
		fameCondition -= searchFameConditionIncrement;
		fameCondition = Mathf.Max(fameCondition, 0);
		UpdateFameCondtion();
	}

	private void UpdateFameCondtion() {
		decreseFameConditionBtn.isEnabled = true;
		increseFameConditionBtn.isEnabled = true;
		if(0 >= fameCondition)
			decreseFameConditionBtn.isEnabled = false;
		if(maxFameCondition <= fameCondition)
			increseFameConditionBtn.isEnabled = false;

		fameCondtion.text = fameCondition.ToString();
	}

	public void SearchOpenedFamily() {
		availableJoin = AvailableJoinType.True;
		UpdateSearchOpenType();
	}

	public void SearchClosedFamily() {
		availableJoin = AvailableJoinType.False;
		UpdateSearchOpenType();
	}

	/// <summary>
	/// Selector slot 0 shows the open choice and slot 1 the closed one.
	/// </summary>
	public void UpdateSearchOpenType() {
		if(availableJoin == AvailableJoinType.True)
			typeSelector.Select(0);
		else
			typeSelector.Select(1);
	}

	public void OpenRegionSelectionPopup() {
		// The popup reports the chosen region back through UpdateSelectedReigon.
		PopupManager.Open<RegionSelectionPopup>(new RegionSelectionPopupData(UpdateSelectedReigon), null, null, true);
	}

	public void UpdateSelectedReigon(MasterData.MasterFamilyRegion selected) {
		regionCode = selected.Code2;
		familyRegion.text = selected.Name;
	}

	public void UpdateRegionCode() {
		// Only an empty code is replaced, so a region picked earlier survives OnEnable.
		if(string.IsNullOrEmpty(regionCode)) {
			MasterData.MasterFamilyRegion defaultRegion = MasterTable.Instance.GetDefaultMasterFamilyRegion();
			regionCode = defaultRegion.Code2;
			familyRegion.text = defaultRegion.Name;
		}
	}
}
