/*
 * Grid cell for one MasterAgit theme: it shows the texture, name, description, lock state, in-use
 * mark and new badge. Selecting the cell clears every sibling's selection, drops the theme from
 * the saved new list, and then either warns about the league lock or marks the cell selected.
 * SendChangeAgit empties the render target pool and sends the change request. On success it fades
 * out and reloads the lobby agit scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using MAFIA;

public class ThemeGridCell : GridCellBase {
	public UITexture textureTheme;
	public UILabel labelThemeName;
	public UILabel labelThemeDesc;
	public LeagueLock leagueLock;
	public GameObject objectLeagueUnLock;
	public GameObject objectSelect;
	public GameObject objectUsing;
	public UIButton buttonSelect;
	public GameObject objectNew;

	MasterData.MasterAgit _currentAgit;
	protected override void UpdateCellData(object data)
	{
		_currentAgit = data as MasterData.MasterAgit;
		// 테마 기본 정보 갱신
		_UpdateTheme();
	}


	// 선택 버튼
	public void SelectCell()
	{
        for (int i = 0; i < transform.parent.childCount; ++i)
        {
            Transform child = transform.parent.GetChild(i);
            // DontRequireReceiver skips siblings that have no SelectClear without raising an
            // error. This cell clears itself too before it is reselected below.
            child.SendMessage("SelectClear",SendMessageOptions.DontRequireReceiver);
        }
		// 새로생김 표시 삭제
		object data = GameDataManager.LoadGameData(MafiaGameDataType.NewAgit);
		if (null != data)
		{
			List<uint> permitAgits = new List<uint>(data as uint[]);
			if (null != permitAgits)
			{
				// The list is saved back and NewAgitSaved is broadcast only when this theme was in
				// it, so reselecting an already seen theme writes nothing.
				if (permitAgits.Contains(_currentAgit.ID))
				{
					permitAgits.Remove(_currentAgit.ID);
					GameDataManager.SaveGameData(MafiaGameDataType.NewAgit, permitAgits.ToArray());
					RadioStation.NewAgitSaved();
				}
			}
		}


		// A locked theme is never marked selected. The warning names the league taken from the
		// lock label's text.
		if (leagueLock.gameObject.activeSelf)
		{
			SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Label_Simple_Info_Msg_Agit_Lock", leagueLock.labelLeague.text), SimpleInfoPopupData.SimpleInfoType.Warning);
		}
        else
        {
            objectNew.SetActive(false);
            objectSelect.SetActive(true);
        }
	}

    public void SelectClear()
    {
        objectSelect.SetActive(false);
	}

	void _UpdateTheme()
	{

		// 테마 기본
		// 대표 이미지 로드 및 설정
		// AB서버 텍스처 로드
		textureTheme.mainTexture = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<Texture>(_currentAgit.AgitTexture_AssetBundleName, _currentAgit.AgitTexture_Rtexture, LoadedAssetType.Texture);
		labelThemeName.text = Localization.Get(_currentAgit.LocalName);                        // 타이틀
		labelThemeDesc.text = Localization.Get(_currentAgit.AgitDesc);                         // 소개글


		// 내꺼거나 구단 레벨이 맞아서 사용가도할 때


		bool isLock = false;
		// An owned agit passes league 0 to the lock, and any other passes its UnlockLeague.
		// SetLock's result decides the dimmed look and the unlock marker.
		if (Singleton.Singleton<LocalUserData>.Instance.IsMyAgit(_currentAgit.ID))
		{
			isLock = leagueLock.SetLock(0);
		}
		else
		{
			isLock = leagueLock.SetLock(_currentAgit.UnlockLeague);
		}

		if (isLock)
        {
			textureTheme.color = Color.gray;
			textureTheme.alpha = 0.5f;
		}
        else
        {
			textureTheme.color = Color.white;
			textureTheme.alpha = 1.0f;
		}


		objectLeagueUnLock.SetActive(!isLock);
		objectUsing.SetActive(Singleton.Singleton<LocalUserData>.Instance.agit_master_id == _currentAgit.ID);
		objectSelect.SetActive(false);
		// The select button is disabled for the agit already in use, so the current one can't be
		// chosen again.
		buttonSelect.isEnabled = Singleton.Singleton<LocalUserData>.Instance.agit_master_id != _currentAgit.ID;


		// 새로생김 표시
		objectNew.SetActive(false);
		object data = GameDataManager.LoadGameData(MafiaGameDataType.NewAgit);
		uint[] newList = data as uint[];
		if (null != newList)
		{
			for (int i = 0; i < newList.Length; ++i)
			{
				// The badge shows if the ID appears anywhere in the saved list.
				if (newList[i] == _currentAgit.ID)
				{
					objectNew.SetActive(true);
				}
			}
		}
    }
	public void SendChangeAgit()
	{

		// 렌더텍스쳐 풀 비움
		Singleton.SingletonWithoutMono<RenderTargetPool>.Instance.ClearAll();


		// 소속 구단 본부변경
		WAS_CHANGE_AGIT was_change_agit = new WAS_CHANGE_AGIT();
		was_change_agit.reqData.agit_master_id = _currentAgit.ID;

		was_change_agit.resWasDataSuccessFn += delegate (WASPacketBase _packet)
		{

            // The fade does not close itself. The camera switch and scene load run only after the
            // fade-in finishes.
            PopupManager.Open<FadeInOutPopup>(new FadeInOutData()
            {
                autoClose = false,
                fadeInDoneCallback = () =>
                {
                    Camera uiCam = Singleton.Singleton<MafiaCameraManager>.Instance.FindCamera(MafiaCustomCameraType.AgitCamera);
                    if (uiCam != null)
                    {
                        uiCam.enabled = false;
                    }

                    Singleton.Singleton<CEO>.Instance.LoadAgitScenes(GAME_ZONE_TYPE.Lobby);
                    Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(false, null);
                }
            }, null, null, true);
        };
        was_change_agit.Send();
	}

}
