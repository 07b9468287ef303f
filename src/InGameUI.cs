/*
 * Holds the battle HUD and routes battle phases and gameplay events to its sub-controllers. Awake
 * registers it with GameManager and creates the per-unit HP gauge dictionary. The battle flow then
 * calls OnLoaded_Battle, OnLoadEnd_Battle and the OnStart_Battle coroutine, which sets recoil and
 * runs the countdown outside PVE story. OnStartAfter_Battle or OnStartAfter_TableBattle then
 * reveals the HUD. ShowInGameUI defers to a playing tutorial's flags when showing. Outside PvP,
 * Update turns the HP gauges to face the main camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MAFIA;
using Singleton;
using MafiaDebug;

/// <summary>
/// Pairs a unit's HP gauge element with an activation flag and with the gauge's local position as
/// recorded at construction. Both obj and its hpGauge must be non-null.
/// </summary>
public class HpUISet
{
	public bool					activate;
	public HPGaugeElement		element;
	public Vector3				originLocalPos;

	public HpUISet ( bool act, HPGaugeElement obj )
	{
		activate	= act;
		element		= obj;
		originLocalPos = obj.hpGauge.transform.localPosition;
	}

	/// <summary>
	/// Reads and writes the element's gauge; replacing the gauge does not update originLocalPos.
	/// </summary>
	public MafiaHPGauge HPGauge
	{
		get { return element.hpGauge; }
		set { element.hpGauge = value; }
	}
}

public class InGameUI : MonoBehaviour
{
    public UIRoot ingameUIRoot = null;
    public Camera ingameUICamera;
    public GameObject centerPanel;
	/// <summary>
	/// Keyed by unit id and created in Awake, so AddHpUI and the other gauge methods must not run
	/// before Awake.
	/// </summary>
	public Dictionary<int,HpUISet>	unitHpGauages = null;
	public ScreenEffectManager	screenEffectManager;
	public BattleWarningManager battleWarningManager;
    public PVEUIController pveController;
    public BattleHpUIController    hpUI;
    public BattleFireUIController  fireUI;
    public BattleSkillUIController skillUI;
    public BattleCrosshairUIController crosshairUI;
    public BattleCountDown         countDown;
    public BattleGunSwapUIController gunSwapUI;
	public DamageNumberDisplay	damageDisplay;
    public SkillButtonManager     skillButtonManager;
    public ChargingUI             chargingUI;
	public GameObject             menuUI;
    public EmojiManager           emojiManager;
    public AchievementUI          achievementUI;
    public InGameUIButtonEventManager UIEventManager;

    public GameObject UIAnchor;

    public BattleServerNetworkLatency networkLatency;

    public GameObject poolObjectPivot;

    private void Awake()
    {
        // Set in Awake, so GameManager.inGameUI already holds this HUD by the time other Start
        // methods run.
        Singleton.Singleton<GameManager>.Instance.inGameUI = this;
		unitHpGauages = new Dictionary<int, HpUISet> ();
    }

    private void OnEnable()
    {
        // Each enable of the HUD re-enables the GameManager component.
        Singleton.Singleton<GameManager>.Instance.enabled = true;
    }

    public void OnLoaded_Battle()
    {
        if (hpUI != null)
            hpUI.OnLoaded_Battle();
		
		// Needs the local player's main shooter and car to be set up already; both of their health
		// systems go to the warning manager.
		battleWarningManager.Initialize(Singleton.Singleton<GameManager>.Instance.Me.GetMainShooter().health, Singleton.Singleton<GameManager>.Instance.Me.carSet.mafiaCar.health);

        // The HUD stays hidden after loading until OnStartAfter_Battle or OnStartAfter_TableBattle
        // shows it.
        ShowInGameUI(false);
        fireUI.OnLoaded_Battle();

        skillButtonManager.OnLoaded_Battle();

        // PVE story battles skip the countdown both here and in OnStart_Battle.
        if (Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetNowBattleType() != MafiaPacket.BattleType.PVE_Story)
        {
            this.countDown.gameObject.SetActive(true);
            this.countDown.OnLoaded_Battle();
        }
        if (emojiManager != null)
        {
            emojiManager.OnLoaded_Battle();
        }
    }

    public void OnLoadEnd_Battle()
    {
        fireUI.OnLoadEnd_Battle();
		damageDisplay.OnLoadEnd_Battle();
    }

    /// <summary>
    /// Binds the user's main shooter and passes its selected gun's recoil stats to the camera.
    /// Outside PVE story, it then waits for the countdown coroutine to finish.
    /// </summary>
    public IEnumerator OnStart_Battle()
    {
        MAFIA.Player	userPlayer = Singleton.Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
        Shooter			shooter = userPlayer.GetMainShooter() as Shooter;

        SetControllActor(shooter);
        crosshairUI.OnStart_Battle();
        fireUI.OnStart_Battle();
        skillUI.OnStart_Battle();

        // Passes the rotation, movement, amplitude and decrement stats in the order
        // SetFireAnimParam takes them, with several of them cast to float.
        Singleton.Singleton<GameManager>.Instance.cameraManager.SetFireAnimParam(
            shooter.gunManager.selectedGun.gunData.NowGunStat.rotationX, (float)shooter.gunManager.selectedGun.gunData.NowGunStat.rotationZ,
            shooter.gunManager.selectedGun.gunData.NowGunStat.movementX, (float)shooter.gunManager.selectedGun.gunData.NowGunStat.movementY, (float)shooter.gunManager.selectedGun.gunData.NowGunStat.movementZ,
            shooter.gunManager.selectedGun.gunData.NowGunStat.amplitudeX, (float)shooter.gunManager.selectedGun.gunData.NowGunStat.amplitudeZ,
            shooter.gunManager.selectedGun.gunData.NowGunStat.decrementRotation, shooter.gunManager.selectedGun.gunData.NowGunStat.decrementPosition);
        MafiaDebug.Debug.Log("[Recoil]", string.Format("SetRecoilParam2 : {0}", shooter.gunManager.selectedGun.gunInfo.gunPrefab));

        if (Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetNowBattleType() != MafiaPacket.BattleType.PVE_Story)
        {
            this.countDown.gameObject.SetActive(true);
            yield return this.StartCoroutine(this.countDown.StartCountDown( userPlayer ));
        }
    }

    public IEnumerator OnStartAfter_Battle()
    {
        // Yields one frame first, so the HUD appears one frame after the start phase ends.
        yield return null;

        PrepareUI( );

        ShowInGameUI(true);
        ActivateHpUIAll( true );
        this.countDown.gameObject.SetActive(false);
    }

    public IEnumerator OnStartAfter_TableBattle()
    {
        yield return null;
        PrepareUI( );

        ShowInGameUI(true);
        // Table battles show the HUD with the skill buttons locked.
        skillButtonManager.SkillButtonLock( true );
        ActivateHpUIAll( true );
        this.countDown.gameObject.SetActive(false);
    }

    public void OnEnd_Battle()
    {
        ShowInGameUI(false);
    }

    public void PrepareUI()
    {

        fireUI.ResetUI();
    }
	
	public void ChangeGun( GunBase gun )
    {
        if( crosshairUI != null )
            crosshairUI.ChangeGun( gun );

        if( fireUI != null )
            fireUI.SetGun(gun);
        if ( gunSwapUI != null )
            gunSwapUI.ChangeStart();
    }

    public void SetControllActor(Shooter actor)
    {
        fireUI.SetControllActor(actor);
        crosshairUI.SetControllActor(actor);

        if (gunSwapUI != null)
            gunSwapUI.SetShooter(actor);
    }

    public void Start()
    {
        RadioStation.DuelLoadStart();
        RadioStation.DuelLoaded();
        Singleton.Singleton<mfSceneManager>.Instance.battleInitialized = true;
		MafiaDebug.Debug.Log("[LoadEnd]", "GameManager.Instance.LoadEnd()");
        Singleton.Singleton<GameManager>.Instance.LoadEnd();
    }

    private void Update()
    {
        // Skips the gauge update until a camera manager with a main camera exists.
        if ((null == Singleton.Singleton<GameManager>.Instance.cameraManager) || (null == Singleton.Singleton<GameManager>.Instance.cameraManager.MainGameCamera))
        {
            return;
        }

        if ( !Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.IsPvpBattle( ) )
        {
			Dictionary<int, HpUISet>.Enumerator	it = unitHpGauages.GetEnumerator ( );
			while ( it.MoveNext ( ) )
			{
				// LookAt aims each gauge's forward axis at the camera. The 180 degree turn about Y
				// then reverses it, so forward points away from the camera.
				it.Current.Value.HPGauge.transform.LookAt( Singleton.Singleton<GameManager>.Instance.cameraManager.MainGameCamera.transform );
				it.Current.Value.HPGauge.transform.Rotate ( new Vector3 ( 0, 180, 0 ) );
			}
        }
    }

    /// <summary>
    /// Toggles both the Camera and its UICamera component, if one is present, so HUD rendering and
    /// NGUI input change together.
    /// </summary>
    public void EnableUICamera(bool enable)
    {
        if (null != ingameUICamera)
        {
            ingameUICamera.enabled = enable;
            UICamera uiCamera = ingameUICamera.gameObject.GetComponent<UICamera>();
            if (null != uiCamera)
            {
                uiCamera.enabled = enable;
            }
        }
    }

    public void ShowInGameUI(bool show)
    {
        // When a tutorial is playing and show is true, that tutorial's flags decide each element
        // and the general path below is skipped. When hiding, or when there is no playing base,
        // every element follows the one flag.
        if (Singleton.Singleton<TutorialManager>.Instance.isPlaying)
        {
            if (show)
            {
                TutorialBase _TutorialBase = Singleton.Singleton<TutorialManager>.Instance.PlayingBase;
                if (_TutorialBase != null)
                {
                    ShowInGameUI(_TutorialBase.Hp_UI,
                        _TutorialBase.FireBtn,
                        _TutorialBase.SkillBtnDefault_Btn,
                        _TutorialBase.SkillButton1_Btn,
                        _TutorialBase.SkillButton2_Btn,
                        _TutorialBase.SkillButton_ThrowBtn,
                        _TutorialBase.Charging,
                        _TutorialBase.MenuBtn,
                        _TutorialBase.PvE_UI,
		                _TutorialBase.GunSwapBtn);
                    return;
                }
            }
        }

        hpUI.ShowUI(show);
        fireUI.ShowUI(show);
        skillUI.ShowUI(show);

        // All four skill button groups follow the single show flag.
        skillButtonManager.ShowUI(show,
                        show,
                        show,
                        show);
        chargingUI.ShowUI(show);

        crosshairUI.ShowUI(show);
        gunSwapUI.ShowUI(show);
        pveController.ShowUI(show);
		screenEffectManager.ShowUI(show);
        menuUI.SetActive(show);
        emojiManager.ShowUI(show);
        networkLatency.ShowUI(show);
    }

    //튜토리얼에서 ui 를 끄지 못하게 보이게 할 수 있는 함수
    public void ForceShowInGameUI(bool hp, bool fire, bool skill, bool gun, bool character, bool throwbtn, bool charging, bool menu, bool pve, bool swap)
    {
        hpUI.ShowUI(hp);
        fireUI.ShowUI(fire);
        skillUI.ShowUI(skill);

        skillButtonManager.ShowUI(skill, gun, character, throwbtn);

        chargingUI.ShowUI(charging);
        crosshairUI.ShowUI(fire);
        gunSwapUI.ShowUI( swap );

        // Unlike the non-forced overload, this always sets the PVE UI, including to hidden.
        pveController.ForceShowUI(pve);
        menuUI.SetActive(menu);

    }
    /// <summary>
    /// Per-element variant used by the tutorial path. The crosshair follows the fire flag, and the
    /// screen effect, emoji and latency displays are left untouched.
    /// </summary>
    public void ShowInGameUI(bool hp, bool fire, bool skill, bool gun, bool character, bool throwbtn, bool charging, bool menu, bool pve, bool swap)
    {
        hpUI.ShowUI(hp);
        fireUI.ShowUI(fire);
        skillUI.ShowUI(skill);

        skillButtonManager.ShowUI(skill, gun, character, throwbtn);

        chargingUI.ShowUI(charging);
        crosshairUI.ShowUI(fire);
        gunSwapUI.ShowUI(swap);

        // A false pve flag leaves the PVE UI as it was instead of hiding it.
        if (pve)
        {
            pveController.ForceShowUI(pve);
        }
        menuUI.SetActive(menu);

    }

	/// <summary>
	/// Keeps the first set registered for a unit id; later adds with the same id are ignored rather
	/// than throwing.
	/// </summary>
	public	void	AddHpUI ( int unitId, HpUISet ui )
	{
		if ( unitHpGauages.ContainsKey( unitId ) == false )
		{
			unitHpGauages.Add ( unitId, ui );
		}
	}

	/// <summary>
	/// Removing an id that was never added does nothing.
	/// </summary>
	public	void	RemoveHpUI ( int unitId )
	{
		unitHpGauages.Remove ( unitId );
	}

	public	bool	IsInHpUI ( int unitId )
	{
		return unitHpGauages.ContainsKey( unitId );
	}

	public	void	ActivateHpUI ( int unitId, bool activate )
	{
		// The dictionary indexer throws for an id that was never added, so check IsInHpUI first
		// when unsure.
		HpUISet	data = unitHpGauages[unitId];
		if ( data != null )
		{
			data.HPGauge.gameObject.SetActive ( activate );
		}
	}

	public	void	ActivateHpUIAll( bool activate )
	{
		Dictionary<int, HpUISet>.Enumerator	it = unitHpGauages.GetEnumerator ( );
		while ( it.MoveNext ( ) )
		{
            // Driver gauges are excluded and keep their current active state.
            if(it.Current.Value.element.hpGauge.gaugeType != HP_GAUGE_TYPE.DRIVER_HP_GAUGE )
                it.Current.Value.HPGauge.gameObject.SetActive( activate );
		}
	}

	/// <summary>
	/// These forwarders pass gun swap, reload and crouch events straight to the fire UI.
	/// </summary>
	public void SwapGunStart()
	{
		fireUI.SwapGunStart( );
	}

	public void SwapGunEnd()
	{
		fireUI.SwapGunEnd( );
	}

	public void ReloadStart()
	{
		fireUI.Reload();
	}

    public void ReloadEnd()
    {
        fireUI.ReloadEnd();
    }

	public void Crouch()
	{
		fireUI.Crouch();
	}

	public void Uncrouch()
	{
		fireUI.Uncrouch();
	}
	public void ChangeUserTarget(MAFIA.Player target)
	{
		hpUI.ChangeEnemyHpTarget(target);
	}

    public void CreateUIPool(GameObject target, ObjectPoolData data)
    {
        // Creates a pool under poolObjectPivot only for a non-null target that is not pooled yet,
        // so repeated calls for one target create only one pool.
        if ( null != target && !Singleton.Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool ( target ) )
        {
            Singleton.Singleton<mfObjectPoolManager>.Instance.CreateUIPool(target, poolObjectPivot.transform, data );
        }
    }
}
