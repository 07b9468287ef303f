/*
 * Button that shows the active talent page and any unspent talent points. It refreshes on enable
 * and on each talent page update event, and clicking it opens the talent popup.
 */
using UnityEngine;
using System.Linq;

public class TalentLinkButton : MonoBehaviour {
	public UILabel labelTalentInfo;
	public UILabel labelRemainPoint;
	
	public void OnEnable(){
		_UpdateInfo();
		RadioStation.OnTalentPageUpdate += _UpdateInfo;
	}

	public void OnDisable(){
		RadioStation.OnTalentPageUpdate -= _UpdateInfo;
	}

	private void _UpdateInfo(){
		//내가 배운 특기 포인트.
		MasterData.WASObject_Talent[] localTalents = Singleton<LocalUserData>.Instance.talent.Where(x => x.talent_page == Singleton<LocalUserData>.Instance.user_talent_page).ToArray();
		uint myTalentPoint = 0;
		for(int i = 0; i < localTalents.Length; i++){
			myTalentPoint += localTalents[i].talent_point;
		}

		// Remaining points are the total minus the spent points, so 10 total and 7 spent shows 3;
		// when the two are equal, the label is hidden.
		if(Singleton<LocalUserData>.Instance.user_talent_point == myTalentPoint){
			labelRemainPoint.gameObject.SetActive(false);
		}
		else{
			labelRemainPoint.gameObject.SetActive(true);
			labelRemainPoint.text = (Singleton<LocalUserData>.Instance.user_talent_point - myTalentPoint).ToString();
		}
		labelTalentInfo.text = Localization.Format("Label_Talent_Page_Info", Singleton<LocalUserData>.Instance.user_talent_page);
	}
	public void OpenTalentPage(){
		PopupManager.Open<TalentPopup>();
	}
}
