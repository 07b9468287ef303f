/*
 * Guide entry for a lock overlay: the target stays active while its row is not clear and is hidden
 * once it is, both on play and on UpdateTarget. The constructor wires the target's UIButton so a
 * click shows the row's Desc text in a warning popup, and it logs an error when no button is
 * present.
 */
using UnityEngine;

public class LockTypeContents : ContentsGuideDataBase
{
	private UIButton _button;

	public LockTypeContents(GameObject _target, MasterData.MasterContentsGuide _tableData)
	{
		tableData = _tableData;
		target = _target;

		_button = _target.GetComponent<UIButton>();
		if (_button == null)
		{
			MafiaDebug.Debug.LogError(string.Format("잠김에 버튼이 존재하지 않습니다. 확인이 필요합니다. ID : {0} , ObjectName : {1}"
				, _tableData.ID
				, _target.name));
		}
		else
		{
			_button.onClick.Add(new EventDelegate(OnClickAction));
		}
	}

	public override void PlayUnlockAction(System.Action<PopupBase> callback)
	{
		target.SetActive(MasterDataExtension.IsClear(tableData) == false);

		if (callback != null)
		{
			callback(null);
		}
	}

	public override void UpdateTarget()
	{
		target.SetActive(MasterDataExtension.IsClear(tableData) == false);
	}
	
	//  버튼 클릭시  팝업  오픈    
	private void OnClickAction()
	{
		SimpleInfoPopup.ShowSimpleInfo(tableData.Desc, SimpleInfoPopupData.SimpleInfoType.Warning);
	}
}
