/*
 * Character selection screen that browses the shop's character list. It shows the selected
 * character on a stand rendered into a UI texture and lets the player equip owned characters or
 * buy others. OnOpenEnter caches the stand, points the agit camera at it with a culling mask
 * limited to the CharacterStand layer, subscribes to user-data and tutorial events and builds the
 * page grid; OnCloseEnter and OnCloseEnd undo these steps. Select is the hub: Next, Prev, UpdateUI
 * and the server success handlers go through it to wrap the index and refresh ownership, buttons
 * and the costume view.
 */
using UnityEngine;
using Singleton;

public class CharacterPopup : PopupBase
{
    #region inspecter variables
    public CharInfoBox charInfoBox;
    public GameObject characterSelectBtns;
    public CharacterCostumeAndAccessoryUI costumeAndAccessory;
    public UIButton equipButton;
    public MafiaNewBuyButton buyButton;
    public ObjectSelector buttonSelector;
    public UILabel buyPrice;
    public UITexture characterRender;
    public CameraRenderObject cameraRender;
    public PageIndicator pageIndicator;
    public PrefabTransform prefabTalentCount;
    #endregion

    /// <summary>
    /// Found once by object name on first opening and reused after that.
    /// </summary>
    private CharacterStand characterStand;
    /// <summary>
    /// Camera culling mask saved on open and restored in OnCloseEnd.
    /// </summary>
    private int preCullMask;

    #region UnityEngine.Anti-aliasing penalty
    /// <summary>
    /// Antialiasing on the agit camera, enabled while the popup is open and disabled on close; it
    /// stays null if the camera has none.
    /// </summary>
    private UnityStandardAssets.ImageEffects.Antialiasing anti;
    #endregion

    /// <summary>
    /// Index into master_shop_character; Select wraps it back into range.
    /// </summary>
    private int currentCharacterIndex;       // currentCharacterIndex = currentCharacterID - 1
    private uint currentCharacterID    = 0u; // currentCharacterID = MASTER_TABLE::TCharacter::ID
    /// <summary>
    /// Whether the player owns currentCharacterID; it picks which button set UpdateButtons shows.
    /// </summary>
    private bool _isMine;
    /// <summary>
    /// Stand rotation at first opening, restored on each selection and on close to undo Drag
    /// rotation.
    /// </summary>
    private Vector3 characterStandRotateOrigin;

    #region command like function

    public override void OnOpenEnter(object data, System.Action callback)
    {
        RenderSettings.fog = false;
        // The back button is registered under this popup's id and leads to the lobby through
        // OnBackButton.
        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, OnBackButton));

        // Runs only on first opening; the costume UI is given the same stand.
        if (characterStand == null)
        {
            var characterStandObject = GameObject.Find("MyCharacterStand");
            characterStand = characterStandObject.GetComponent<CharacterStand>();

            var costume = costumeAndAccessory.costume;
            costume.characterStand = characterStand;

            characterStandRotateOrigin = characterStand.transform.localEulerAngles;
        }

        charInfoBox.Init();
        var data_char = Singleton<LocalUserData>.Instance.GetCurrentChar();

        // Opening starts on the equipped character, mapped to its shop index.
        currentCharacterID = data_char.character_master_id;
        currentCharacterIndex = MasterTable.Instance.GetCharacterShopIdx(currentCharacterID);

        // Both handlers are removed again in OnCloseEnter.
        RadioStation.OnUserDataUpdated += UpdateButtons;
        RadioStation.OnTutorialRefresh += UpdateUI;
        Singleton<MafiaCameraManager>.Instance.CameraMove(MafiaCustomCameraType.AgitCamera, Singleton<BeaconTool.BeaconPositionManager>.Instance.GetAgitCameraBeacon(BeaconAgitCamera.CharacterPos).transform, 0.0f);

        // The camera is found once, and its antialiasing component is looked up with it.
        if (cameraRender.camera == null)
        {
            cameraRender.camera = Singleton<MafiaCameraManager>.Instance.FindCamera(MafiaCustomCameraType.AgitCamera);
            anti = cameraRender.camera.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>();
        }
        cameraRender.SetTextureAndCreateMaterial(characterRender);

        if (anti != null) anti.enabled = true;
        // Saved before the mask is narrowed so that OnCloseEnd can restore it.
        preCullMask = cameraRender.camera.cullingMask;

        // The camera now renders only the stand layer, into the texture shown by characterRender.
        cameraRender.camera.cullingMask = LayerMask.GetMask("CharacterStand");
        cameraRender.SetTargetTexture();

        buyButton.callBack = Buy;

        InitPage();
    
        base.OnOpenEnter(data, callback); // need call at last
    }

    public override void OnOpenEnd()
    {
        // After the open animation, titles the money bar and selects the current character.
        PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.BackCurrency, Localization.Get("Character")), null);
        UpdateUI();
    }

    public override void OnCloseEnter()
    {
        RadioStation.OnUserDataUpdated -= UpdateButtons;
        RadioStation.OnTutorialRefresh -= UpdateUI;

        // Browsing may have shown another character, so the stand goes back to the equipped one.
        characterStand.SetAgitCharacter(Singleton<LocalUserData>.Instance.GetCurrentChar());

        characterSelectBtns.SetActive(true);
        charInfoBox.gameObject.SetActive(true);
        characterStand.transform.localEulerAngles = characterStandRotateOrigin;
    }

    public override void OnCloseEnd()
    {
        // Moves the camera back to its default position, then restores the culling mask and the
        // render target.
        Singleton<MafiaCameraManager>.Instance.CameraMove(MafiaCustomCameraType.AgitCamera, Singleton<BeaconTool.BeaconPositionManager>.Instance.GetAgitCameraBeacon(BeaconAgitCamera.DefaultPos).transform, 0.0f);

        cameraRender.camera.cullingMask = preCullMask;
        cameraRender.Restore();

        if (anti != null) anti.enabled = false;
    }

    public void OnBackButton()
    {
        Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby, null, null);
    }
    #endregion

	private void UpdateUI()
	{
        // select current character
        Select(currentCharacterIndex);
    }

	private void InitPage()
	{
        // One cell per shop entry; the first argument is true when that character is not yet
        // purchased, so the page is rebuilt after a purchase.
        var characterCellDataArray = new PageGridCellData[MasterTable.Instance.master_shop_character.Length];
        
        for (int i = 0; i < MasterTable.Instance.master_shop_character.Length; ++ i)
        {
            characterCellDataArray[i] = new CharacterPageGridCellData(!Singleton<LocalUserData>.Instance.IsPurchasedCharacter(MasterTable.Instance.master_shop_character[i].CharacterID_TCharacter_CharacterID), MasterTable.Instance.master_shop_character[i].CharacterID_TCharacter_CharacterID);
        }

        // add character paging grid
        pageIndicator.InitPage(characterCellDataArray);
    }

    #region Server Message

    public void Equip()
    {
        var was = new WAS_CHANGE_CHARACTER();
        was.reqData.character_master_id = currentCharacterID;
        
        // On success, refreshes local selections, re-runs Select so the equip button turns off,
        // hides the loading indicator, plays the selection voice and shows a notice.
        was.resWasDataSuccessFn += (_packet) =>
        {
            Singleton<LocalUserData>.Instance.UpdateSelectedItems();

            // reload button for force selected star effect
            Select(currentCharacterIndex);
            RadioStation.UserDataUpdated();
            Singleton<CEO>.Instance.ShowLoadingIndicator(false);

            // Play Character Voice
            MafiaCharacterAudioBase mafiaCharacterAudioBase = characterStand.characterModel.GetComponent<MafiaCharacterAudioBase>();
           
            // The voice is optional and is skipped when the model has no audio component or no
            // clip.
            if (mafiaCharacterAudioBase != null)
            {
                AudioClip clip = mafiaCharacterAudioBase.GetSelectedSoundClip();
          
                if (clip != null) Singleton<SoundManager>.Instance.PlayVoiceSoundClip(clip);
            }

            // show one-time message
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Notification_Character_Change"), SimpleInfoPopupData.SimpleInfoType.Info);
        };
        
        was.Send(true);
    }

	public void Buy()
	{
        _SendBuyCharacter();
	}

    void _SendBuyCharacter()
    {
        var was = new WAS_BUY_CHARACTER();
        // The purchase request uses the shop entry's ID, while Equip sends the character master
        // ID.
        was.reqData.shop_character_master_id = MasterTable.Instance.master_shop_character[currentCharacterIndex].ID;
        
        was.resWasDataSuccessFn += (_packet) =>
        {
            // update local data
            InitPage();
            Select(currentCharacterIndex);

            RadioStation.UserDataUpdated();
            // The notice names the character by the shop entry's localized name key.
            SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Code_Purchase_Notification", Localization.Get(MasterTable.Instance.master_shop_character[currentCharacterIndex].Name)), SimpleInfoPopupData.SimpleInfoType.Info);
            RadioStation.DoCurrencyAnimation();
        };
        
        was.Send(true);
    }

    #endregion

	public void Next()
	{
        // Runs past the end of the list; Select wraps it to the first entry.
        Select(currentCharacterIndex + 1);
    }

	public void Prev()
	{
        Select(currentCharacterIndex - 1);
    }

	private void Select(int index)
	{
        // Wraps out-of-range indices, e.g. with 5 entries -1 becomes 4 and 5 becomes 0.
        currentCharacterIndex = NGUIMath.RepeatIndex(index, MasterTable.Instance.master_shop_character.Length);

        currentCharacterID = MasterTable.Instance.master_shop_character[currentCharacterIndex].CharacterID_TCharacter_CharacterID;

        _isMine  = Singleton<LocalUserData>.Instance.IsPurchasedCharacter(currentCharacterID);

        UpdateButtons();

        // Each new selection turns the stand back to its original rotation.
        characterStand.transform.localEulerAngles = characterStandRotateOrigin;

        // The costume view also learns whether the character is owned.
        costumeAndAccessory.SetCharacterID(currentCharacterID, _isMine);
    }

	/// <summary>
	/// Uses _isMine as last set by Select; it does not recompute ownership when called from the
	/// user-data event.
	/// </summary>
	private void UpdateButtons()
	{
        buttonSelector.gameObject.SetActive(true);

        if (_isMine == true)
        {
            // Selector slot 0 holds the owned-character buttons, slot 1 the buy button and slot 2
            // the league lock.
            buttonSelector.Select(0);
            // 보유 & 장착 상태
            charInfoBox.SetCharacterInfo(Singleton<LocalUserData>.Instance.GetCharacterInfo(currentCharacterID),characterStand);
            // Equip is enabled only when this character is not the one equipped.
            equipButton.isEnabled = (Singleton<LocalUserData>.Instance.character_master_id != currentCharacterID);

            prefabTalentCount.Instance.GetComponent<TalentCount>().UpdateTalentCount(0);
        }
        else
        {
            // 미보유
            var shopData = MasterTable.Instance.master_shop_character[currentCharacterIndex];
            // 리그 제한 해제 캐릭터
            if (shopData.IsLockByLeague == true)
            {
                // League-locked characters show the league that unlocks them, and the buy button
                // is disabled while the price is still shown.
                var leagueLock = buttonSelector.Select<LeagueLock>(2);
                leagueLock.SetLock(shopData.UnlockLeague);

                buyButton.IsEnabled = false;
            }
            else
            {
                // 일반 구매 캐릭터
                buttonSelector.Select(1);
                buyButton.IsEnabled = true;
            }

            // Unowned characters show the level 1 master stats.
            charInfoBox.SetCharacterInfo(MasterTable.Instance.GetMasterCharacterInfo(currentCharacterID, 1));
            buyButton.SetPrice((DefsShop.CURRENCY_TYPE)shopData.PriceType, shopData.Price);
            // The talent count comes from the shop entry; owned characters show 0.
            prefabTalentCount.Instance.GetComponent<TalentCount>().UpdateTalentCount(shopData.TalentPoint);
        }

        // Keeps the page indicator on the same entry as the stand.
        pageIndicator.SelectCurrentPage(currentCharacterIndex);
    }

    #region Callbacks
    public void OnTalent()
    {
        PopupManager.Open<TalentPopup>(null);
    }
    #endregion

	public void Drag(Vector2 delta)
	{
        // A horizontal drag spins the stand about the vertical axis by -delta.x degrees.
        characterStand.transform.Rotate(Vector3.up, -delta.x);
	}

	public void DragStart()
	{
	
	}

	public void DragEnd()
	{
	
	}
}
