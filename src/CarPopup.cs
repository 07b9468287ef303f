/*
 * Runs the car screen: the player pages through every shop car, the info box and skin view follow
 * the selection, and the agit camera renders the car stand into a UI texture. OnOpenEnter turns
 * fog off, adds a back handler that returns to the lobby zone, starts from the current car and
 * subscribes to user-data and car updates. OnCloseEnter removes those subscriptions. OnOpenEnd
 * moves the camera to the car position and sets up rendering, and OnCloseEnd moves it back and
 * restores the culling mask and antialiasing.
 */
using MasterData;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CarPopup : PopupBase
{
    public UILabel carCount;
    public CarEnhance.CarInfoBox infoBox;
    public CarSkinInfo carSkinInfo;
    
    public UITexture carRender;
    public CameraRenderObject cameraRender;
    public PageIndicator pageIndicator;

    private int _carShopIdx;
    private uint _carID;
    /// <summary>
    /// Agit camera's culling mask, saved by InitRenderer and restored in OnCloseEnd.
    /// </summary>
    private int preCullMask = 0;
	private Antialiasing anti = null;		// 안티알리어싱이 자동차를 불레게 만든다 true설정됨...
	private bool needInitAgit = false;		//UnHide 할때 필요합니다. 이전에 Lobby 에서 안초기화해서

    private MasterShop_Car _currentCarShop;
    
	public override void OnOpenEnter(object data, System.Action callback)
	{
		RenderSettings.fog = false;
			//페이드 인 아웃으로 인해 CarPopup에만 풀림
		RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id,()=>
			{
				Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);	//뒤로가기시팝업 잔상 남는거 방지(팝업 열리고 닫히고 구현정에 사라짐)
			}));
        
		MasterData.WAS_CarInfo carInfo = LocalUserData.Instance.GetCurrentCar();
		_carID = carInfo.car_master_id;
        _carShopIdx = MasterTable.Instance.GetCarShopIdx(_carID);

        InitPage();
        UpdateUI();
        
        // These handlers stay attached until OnCloseEnter removes them.
        RadioStation.OnUserDataUpdated += UpdateUI;
        RadioStation.OnSpecifiedCarUpdate += ReInitPage;
        
		base.OnOpenEnter(data, callback);
	}
	
			//잔상 방지(구버전은 팝업팝업갔다올때 잔상남아서 팝업이 겹쳐지는 상황이 발생했음)
	public override void OnOpenEnd()
	{
		PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.BackCurrency, Localization.Get("Car")));
		MafiaCameraManager.Instance.CameraMove(MafiaCustomCameraType.AgitCamera, BeaconTool.BeaconPositionManager.Instance.GetAgitCameraBeacon(BeaconAgitCamera.CarPos).transform, 0.5f);
		
		InitRenderer();
	}
	
	public override void OnCloseEnter()
	{
		RadioStation.OnUserDataUpdated -= UpdateUI;
        RadioStation.OnSpecifiedCarUpdate -= ReInitPage;
	}
	
	public override void OnCloseEnd()
	{
		carSkinInfo.InitCarStand();
		carSkinInfo.SetCarInfo(LocalUserData.Instance.GetCurrentCar().car_master_id);
		// 다시 원상복귀
		MafiaCameraManager.Instance.CameraMove(MafiaCustomCameraType.AgitCamera, BeaconTool.BeaconPositionManager.Instance.GetAgitCameraBeacon(BeaconAgitCamera.DefaultPos).transform, 0.5f);
		
		if(cameraRender != null)
		{
			cameraRender.camera.cullingMask = preCullMask;
			cameraRender.Restore();
		}
		
		if(anti != null)
			anti.enabled = true;
	}
	
	//UnHide 할때 필요합니다. 이전에 Lobby 에서 안초기화해서
	public override void OnUnHide()
	{
		base.OnUnHide();
		needInitAgit = true;
	}

    private void ReInitPage(uint carID)
    {
        // Only an update for the selected car rebuilds the pages, and the current page is kept.
        if (_carID == carID)
        {
            InitPage(_carShopIdx);
        }
    }
    
    // 이개 날리고 싶은데 일단 cell 업데이트가 가능한 scroller 에 나중에 이건 바꿔서 넣어주는 걸로..
    private void InitPage(int initPage = 0)
	{
        // One cell per shop car, flagged when the car has not been purchased.
        PageGridCellData[] list = new PageGridCellData[MasterTable.Instance.master_shop_car.Length];
        for (int n = 0; n < MasterTable.Instance.master_shop_car.Length; n++)
        {
            list[n] = new CarPageGridCellData(
                !LocalUserData.Instance.IsPurchasedCar(MasterTable.Instance.master_shop_car[n].CarID_TCar_CarID),
                MasterTable.Instance.master_shop_car[n].CarID_TCar_CarID);
        }
        pageIndicator.InitPage(list, initPage);
	}
	
	// 게임씬에서 배경 수정을 위해 객체 FindClear 에 따라 .
	private void InitRenderer()
	{
		// The camera and its antialiasing component are looked up once and kept for later
		// openings.
		if(cameraRender.camera == null)
		{
			cameraRender.camera = MafiaCameraManager.Instance.FindCamera(MafiaCustomCameraType.AgitCamera);
			anti = cameraRender.camera.GetComponent<Antialiasing>();
		}
		
		cameraRender.SetTextureAndCreateMaterial(carRender);
		
		if(anti != null)
			anti.enabled = false;
		
		// The previous mask is saved before only the CarStand layer is kept, so the texture shows
		// just the car stand.
		preCullMask = cameraRender.camera.cullingMask;
		cameraRender.camera.cullingMask = LayerMask.GetMask("CarStand");
		cameraRender.SetTargetTexture();
	}

	private void Select(int index)
	{
        // Wraps around the shop list; for example, with 8 cars index -1 becomes 7 and 8 becomes 0.
        _carShopIdx = NGUIMath.RepeatIndex(index, MasterTable.Instance.master_shop_car.Length);
        _currentCarShop = MasterTable.Instance.master_shop_car[_carShopIdx];
		_carID = _currentCarShop.CarID_TCar_CarID;
        UpdateUI();
	}

	public void Prev()
	{
        Select(_carShopIdx - 1);
	}

    public void Next()
	{
        Select(_carShopIdx + 1);
	}

	private void UpdateUserCar()
    {
        infoBox.SetCarInfo(_carID);
        carSkinInfo.SetCarInfo(_carID);
    }

    public void UpdateUI()
    {
        UpdateUserCar();
        pageIndicator.SelectCurrentPage(_carShopIdx);
    }

    public MasterData.MasterCarInfo GetSelectedMasterCarInfo()
    {
        // Always the level 1 entry of the selected car.
        return MasterTable.Instance.GetMasterCarInfo(_carID, 1);
    }

    public void UpdateCar()
    {
        LocalUserData.Instance.UpdateSelectedItems();
        RadioStation.UserDataUpdated();
        // Reselecting the same index reloads the info box and skin view from the refreshed data.
        Select(_carShopIdx);
    }

	private void UpdateRenderPosition(Transform target)
	{
		// Running tweens on the render parent are cancelled first, so the new 0.5 second move and
		// scale do not compete with them.
		LeanTween.cancel(carRender.transform.parent.gameObject);
		LeanTween.move(carRender.transform.parent.gameObject, target.position, 0.5f);
        LeanTween.scale(carRender.transform.parent.gameObject, target.localScale, 0.5f);
	}

    public void OnTalent()
    {
        PopupManager.Open<TalentPopup>();
    }
}
