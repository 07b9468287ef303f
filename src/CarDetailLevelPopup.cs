/*
 * Lets the player preview a car at any level on a slider and level it up to the chosen level.
 * _InitUI fills the fixed parts from the owned level's master entry and starts the slider at
 * maxLevel. Each slider change recomputes _currentLevel, and _OnLevelChanged refreshes stats,
 * skills and the buy button for that level. The buy button either sends the level-up packet or,
 * when disabled, explains why.
 */
using System;
using System.Collections;
using System.Linq;
using MasterData;
using Singleton;
using UnityEngine;

public class CarDetailLevelPopup : PopupBase
{
	public GridBase skillGrid;
	public UISliderSnap levelSlider;
	public UIProgressBar currentlevelProgress;
	public UILabel labelCurrentLevel;
	public UILabel labelMinLevel;
	public UILabel labelMaxLevel;
	
	public UILabel labelHealth;
	public UILabel labelArmor;
	public UILabel labelMobility;
	
	public UILabel labelLevelInfo;
	public PrefabNewBuyButton prefabNewBuyButton;
	
	public UISprite spritePortrait;
	public UILabel labelName;
		
	private CarDetailLevelPopupData _popupData;
	/// <summary>
	/// Level picked on the slider, starting at maxLevel.
	/// </summary>
	private uint _currentLevel;
	
	public override void OnOpenEnter(object data, Action callback)
	{
		_popupData = data as CarDetailLevelPopupData;
		_InitUI();
		
		base.OnOpenEnter(data, callback);
	}
	
	// 강제 실행한 결과 UI 로직이 정상적으로 수행되지 않아 coroutine 방식 적용.
	private IEnumerator _InitSliderCallback()
	{
		yield return new WaitForEndOfFrame();
		EventDelegate.Set(levelSlider.onChange, OnLevelSliderChanged);
		EventDelegate.Set(levelSlider.onSnap, OnLevelSliderSnaped);
	}
	
	private void _InitUI()
	{
		_currentLevel = _popupData.maxLevel;
	
		MasterCarInfo masterCarInfo = MasterTable.Instance.GetMasterCarInfo(_popupData.masterID, _popupData.level);
		if(masterCarInfo == null)
		{
			MafiaDebug.Debug.LogErrorFormat("CarDetailLevelPopup masterCarInfo is null : car id = {0}, level = {1}", _popupData.masterID, _popupData.level);
			return;
		}
		spritePortrait.spriteName = masterCarInfo.SimpleIcon_Sprite;
		labelName.text = masterCarInfo.GetCarName();
		labelMinLevel.text = Localization.Format("Code_Level", 1);
		labelMaxLevel.text = Localization.Format("Code_Level", Singleton<GlobalValue>.Instance.car_max_level);
		
		_UpdateSkillGrid(masterCarInfo.GetSpecialSkillList());
		
		float sliderValue;
		// The slider position is maxLevel over car_max_level; for example 30 of 60 puts it at 0.5.
		// The snap point uses the same value, so snapping returns there.
		levelSlider.value = sliderValue = (float)_popupData.maxLevel / (float)Singleton<GlobalValue>.Instance.car_max_level;
		currentlevelProgress.value = sliderValue;
		levelSlider.snapValue = sliderValue;
		// Stats for the starting level are shown here because the slider callbacks are only
		// attached at the end of the frame.
		_OnLevelChanged();

		StartCoroutine(_InitSliderCallback());
		
		prefabNewBuyButton.Instance.callBackDisable = _OnLevelUpDisable;
		prefabNewBuyButton.Instance.callBackEnd = Close;
		prefabNewBuyButton.Instance.callBack = _OnLevelUp;
	}
	
	private void _UpdateSkillGrid(uint[] skillList)
	{
		// Old cells are cleared first so repeated level changes do not stack skills.
		skillGrid.ClearChilds();
		skillGrid.AddCells(skillList.Select(x =>
		{
			return new SkillCellData(x, false);
		}).ToArray());
	}
	
	// data update UI
	private void _UpdateStat(MasterCarInfo masterCarInfo)
	{
   		if(masterCarInfo == null)
		{
			MafiaDebug.Debug.LogErrorFormat("CarDetailLevelPopup::_UpdateStat masterCarInfo is null : character id = {0}, level = {1}", _popupData.masterID, _popupData.level);
			return;
		}
		
		labelHealth.text = masterCarInfo.GetCarStatForUI(CarStatType.HP).ToString("N0");
		labelArmor.text = masterCarInfo.GetCarStatForUI(CarStatType.Armor).ToString("N0");
		labelMobility.text = masterCarInfo.GetCarStatForUI(CarStatType.Mobility).ToString("N0");
		
		labelLevelInfo.text = Localization.Format("Label_Detail_Level", Localization.Format("Code_Level", masterCarInfo.Level), Localization.Format("Code_Level", _popupData.maxLevel));
		
		// Level-up is offered only for an owned car when the chosen level is above the owned level
		// and no higher than maxLevel. For example, owned 10, max 30 and chosen 20 charges the
		// gold for going from 10 to 20, while chosen 35 shows "-".
		if(!_popupData.isMine || _popupData.level >= masterCarInfo.Level || _popupData.maxLevel < masterCarInfo.Level)
		{
			prefabNewBuyButton.Instance.IsEnabled = false;
			prefabNewBuyButton.Instance.SetForcePriceText("-", true, DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD);
		}
		else
		{
			prefabNewBuyButton.Instance.IsEnabled = true;
			prefabNewBuyButton.Instance.SetGold(MasterTable.Instance.GetCarLevelUpGold(_popupData.masterID, _popupData.level, masterCarInfo.Level));
		}
		
		_UpdateSkillGrid(masterCarInfo.GetSpecialSkillList());
	}
	
	private void _OnLevelChanged()
	{
		labelCurrentLevel.text = Localization.Format("Code_Level", _currentLevel);
		MasterData.MasterCarInfo masterCarInfo = MasterTable.Instance.GetMasterCarInfo(_popupData.masterID, _currentLevel);
		if(masterCarInfo == null)
		{
			MafiaDebug.Debug.LogErrorFormat("CharacterDetailLevelPopup::OnLevelSliderChanged masterCharacterInfo is null : character id = {0}, level = {1}", _popupData.masterID, _popupData.level);
			return;
		}
		
		_UpdateStat(masterCarInfo);
	}
	
	public void OnLevelSliderChanged()
	{
		// The slider value is scaled to the level range and truncated; for example 0.34 of 60
		// gives 20. A value that truncates to 0 becomes level 1.
		_currentLevel = (uint)(Singleton<GlobalValue>.Instance.car_max_level * levelSlider.value);
		if(_currentLevel == 0) _currentLevel = 1;
		
		_OnLevelChanged();
	}
	
	public void OnLevelSliderSnaped()
	{
		// Snapping always returns the selection to maxLevel, matching the snap point set in
		// _InitUI.
		_currentLevel = _popupData.maxLevel;
		
		_OnLevelChanged();
	}
	
	//	1. 현재 보유하지 않은 차량일 경우
	//	2. 캐릭터 레벨이 상단 Warning UI 에 표시된 레벨보다 낮을 경우
	private void _OnLevelUpDisable()
	{
		// The checks run in this order, so an unowned car reports that first even when the chosen
		// level is also too high.
		if(!_popupData.isMine) //	1. 현재 보유하지 않은 차량일 경우
		{
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Detail_Warning_Need_Buy"), SimpleInfoPopupData.SimpleInfoType.Warning);
		}
		else if(_currentLevel > _popupData.maxLevel)	//	2. 상단 Warning UI 에 표시된 레벨보다 높은 레벨일 경우
		{
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Detail_Warning_Need_Account_Level_Up"), SimpleInfoPopupData.SimpleInfoType.Warning);
		}
		else if(_popupData.level == Singleton<GlobalValue>.Instance.car_max_level)
		{
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Detail_Warning_Max_level"), SimpleInfoPopupData.SimpleInfoType.Warning);		
		}
		else		//	3. 낮은 레벨일 경우
		{
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Detail_Warning_Need_Change_Level"), SimpleInfoPopupData.SimpleInfoType.Warning);		
		}
	}
	
	private void _OnLevelUp()		// 업그레이드 버튼 클릭
	{	
		WAS_CarInfo carInfo = LocalUserData.Instance.GetCarInfo(_popupData.masterID);
		if(carInfo != null)
		{
 			// Choosing the level the car already has sends nothing.
 			if(carInfo.car_level == _currentLevel)
			{
				return;
			}
			
			WAS_LEVEL_UP_CAR_TO packet = new WAS_LEVEL_UP_CAR_TO();
			packet.reqData.car_master_id = _popupData.masterID;
			packet.reqData.car_level = _currentLevel;
			// On success the user data and attack broadcasts go out before the popup closes.
			packet.resWasDataSuccessFn += p =>
			{
				// 성공하면 UI팝업을 갱신한다.
				RadioStation.UserDataUpdated();
				RadioStation.MyATKChanged();		// Modified Car >> My Deck update.
				Close();
			};
			packet.Send();
		}
	}
}
