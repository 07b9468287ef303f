/*
 * Plays a sponsor's opening intro the first time a given sponsor period is seen, then reveals the
 * sponsor battle UI and its roulette. InitSponsor stores the completion callback and the current
 * sponsor ID. _InitOpen then either shows the intro and records it as seen, or hides at once,
 * which runs the callback. The intro prefab is instantiated once and reused, and the battle UI
 * appears after timeBattleUIOpen seconds through Invoke. OnSkipOpenUI closes the intro, and
 * OnEndPopup drops the tutorial-refresh subscription.
 */
using UnityEngine;

public class SponsorBattleOpenUI : MonoBehaviour
{
    public SponsorBattleUI sponsorBattleUI;

    public float timeBattleUIOpen;

    PlayMakerFSM _loadedFSM = null;
    uint _sponsorID;

    System.Action _callBack;
		
	void _ShowOpenUI()
	{
        gameObject.SetActive(true);

        sponsorBattleUI.gameObject.SetActive(false);

        // The instantiated FSM is cached, so a later show, such as one after a tutorial refresh,
        // reuses it instead of loading the prefab again.
        if (_loadedFSM == null)
        {
            MasterData.MasterSponsorCompany sponsorData = MasterTable.Instance.GetMasterSponsorCompany(_sponsorID);

            if (sponsorData == null)
            {
                MafiaDebug.Debug.LogErrorFormat("Invalid Sponsor Info - {0}", _sponsorID);
                _HideOpenUI();
                return;
            }

            GameObject sponsorOpenPrefab_Go = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("ui__popupobject", sponsorData.SponsorBattle_OpenPrefab, LoadedAssetType.Prefab);
            PlayMakerFSM sponsorOpenPrefab = sponsorOpenPrefab_Go.GetComponent<PlayMakerFSM>();

            // A prefab without a PlayMakerFSM skips the intro but still reveals the battle UI. A
            // missing sponsor record only hides.
            if (sponsorOpenPrefab == null)
            {
                MafiaDebug.Debug.LogErrorFormat("Invalid Sponsor Open Prefab - {0}", sponsorData.SponsorBattle_OpenPrefab);
                _HideOpenUI();
                _ShowBattleUI();
                return;
            }

            _loadedFSM = PluginUtil.Instantiate(sponsorOpenPrefab, transform);
        }

        _loadedFSM.SetGameObjectValue("TouchObject", gameObject);

		PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.None));

        Invoke("_ShowBattleUI", timeBattleUIOpen);
	}

    void _ShowBattleUI()
    {
        sponsorBattleUI.gameObject.SetActive(true);
        sponsorBattleUI.PlayRoulette();
    }

	void _HideOpenUI()
	{
        gameObject.SetActive(false);

        if (_callBack != null)
        {
            _callBack();
        }

		PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.BackCurrency, Localization.Get("LABEL_SPONSOR_LEAGUE")));
    }

    void _SaveSponsorData()
    {
        SponsorSaveData saveData = new SponsorSaveData();

        saveData.SponsorID = Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id;
        saveData.playTime = Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.play_datetime;

        GameDataManager.SaveGameData(MafiaGameDataType.Sponsor, saveData);
    }

	void _InitOpen()
	{
        if(CheckFirstOpen())
        {
            _ShowOpenUI();
            _SaveSponsorData();
        }
        else
        {
            _HideOpenUI();
        }
    }
	
	public void InitSponsor(System.Action callBack)
    {
        _callBack = callBack;
        _sponsorID = Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id;
        _InitOpen();

        // Removing the handler before adding it keeps a single subscription when InitSponsor runs
        // more than once.
        RadioStation.OnTutorialRefresh -= _InitOpen;
        RadioStation.OnTutorialRefresh += _InitOpen;
    }

    public void OnEndPopup()
    {
        RadioStation.OnTutorialRefresh -= _InitOpen;
    }
	
	public void OnSkipOpenUI()
	{
        _HideOpenUI();
    }
    
    public static bool CheckFirstOpen()
    {
        SponsorSaveData saveData = GameDataManager.LoadGameData<SponsorSaveData>(MafiaGameDataType.Sponsor);

        // The intro counts as seen only when both the saved sponsor ID and the play datetime match
        // the current sponsor. A new sponsor or a new play time shows the intro again.
        if(saveData != null && Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id == saveData.SponsorID && 
            Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.play_datetime == saveData.playTime)
        {
            return false;
        }

        return true;
    }
}
