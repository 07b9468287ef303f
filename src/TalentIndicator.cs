/*
 * Shows how many talent points the user has not yet spent on the current talent page. It sums the
 * points placed in each master talent and, if the user's total is higher, shows the difference. It
 * refreshes on enable and on each RadioStation talent point update while enabled.
 */
using UnityEngine;
using BeaconTool;

public class TalentIndicator : MonoBehaviour {

	public UILabel labelNewPoint;

	void OnEnable() {
		RadioStation.OnTalentPointUpdate += _UpdateNewPoint;
		_UpdateNewPoint();
	}

	void OnDisable() {
		RadioStation.OnTalentPointUpdate -= _UpdateNewPoint;
	}

	void _UpdateNewPoint() {
		uint sumTalentPoint = 0;

		for( int i=0; i < MasterTable.Instance.master_talent.Length; i++ ) {
			// Talents with no info on this page add nothing to the sum.
			var talentInfo = Singleton.Singleton<LocalUserData>.Instance.GetTalentInfo( Singleton.Singleton<LocalUserData>.Instance.user_talent_page, MasterTable.Instance.master_talent[i].ID );

			if( talentInfo != null )
				sumTalentPoint += talentInfo.talent_point;
		}

		// 플레이어가 가지고 있는 포인트보다 유저가 쓴 포인트가 작은 경우
		if( Singleton.Singleton<LocalUserData>.Instance.user_talent_point > sumTalentPoint ) {
			labelNewPoint.gameObject.SetActive( true );
            // Example: 12 owned and 9 spent shows 3. The check above keeps this unsigned
            // subtraction from wrapping.
            labelNewPoint.text = ( Singleton.Singleton<LocalUserData>.Instance.user_talent_point - sumTalentPoint ).ToString();
		}
		else {
			// When the points owned equal or fall below the points spent, the label is hidden.
			labelNewPoint.gameObject.SetActive( false );
		}
	}

}
