using UnityEngine;


// 슬롯머신 종료시 다른 연출로 넘어가게되는 팝업
public class TotalRewardPopup : PopupBase
{
	
}
