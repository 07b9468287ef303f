/*
 * Controls the battle fire UI for the controlled shooter: the bullet gauge, the fire and reload
 * buttons, and the head-shot counter. SetControllActor stores the shooter, selects its current gun
 * when that gun is a BulletGun, and initializes the gauge and the counter. Later calls such as
 * Reload, ReloadEnd, SwapGunStart/SwapGunEnd and Crouch/Uncrouch toggle the fire button around
 * those actions. _EnableFireBtn is the one place that sets the fire button state; when enabling,
 * it re-fires the trigger if the button background is still pressed.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using MAFIA;
using Singleton;

public class BattleFireUIController : MonoBehaviour
{
    #region InGame ReadyState
    Shooter selectedShooter;
    public MafiaBulletGaugeManager bulletManager;
    public UIButton virtualPad;
    public AimButton aimButton;
    public UIButton fireButton;
    public GameObject fireButtonBack;
    public UIButton reloadButton;
    public AutoMoveAndRotate reloadRotater = null;

    public UIButton swapButton;

    public GameObject aimGuide;

    /// <summary>
    /// Assigned only by SetGun, and only for a BulletGun, so passing any other gun keeps the
    /// previous value.
    /// </summary>
    BulletGun selectedGun;

    public HeadShotCountUIController headShotCountController;
    public void OnLoaded_Battle()
    {
        MagazineOff();
    }

    public void OnLoadEnd_Battle()
    {
    }

    public void OnStart_Battle()
    {
    }

    public void OnEnd_Battle()
    {
        MagazineOff();
        selectedShooter = null;
        selectedGun = null;
    }

    /// <summary>
    /// 탄창을 켭니다.
    /// </summary>
    public void MagazineOn()
    {
        if (null != bulletManager)
        {
                bulletManager.gameObject.SetActive(true);          
        }
    }

    /// <summary>
    /// 탄창을 끕니다.
    /// </summary>
    public void MagazineOff()
    {
        bulletManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// 누적장전 시작 시 탄창 딜레이 UI 변경.
    /// </summary>
    public void Reload()
    {
        //대련모드가 아닐때는 리로드 하지 않는다
        if ( GameManager.Instance.battleSceneManagerHolder.GetManager.battleState != BattleState.Duel )
        {
            return;
        }

        // The reload icon keeps rotating until ReloadEnd or SwapGunStart disables it.
        this.reloadRotater.enabled = true;

        bulletManager.Reload(selectedGun);

        // During an Add_Bullet reload the fire button stays enabled while the gun cannot fire yet.
        // In every other case firing is disabled until ReloadEnd.
        if (selectedGun.ReloadType == GunReloadType.Add_Bullet && selectedGun.CanFire() == false)
        {
            _EnableFireBtn(true);
        }
        else
            _EnableFireBtn(false);
    }

    public void ReloadEnd()
    {
        _EnableFireBtn(true);
        this.reloadRotater.enabled = false;
        bulletManager.ReloadEnd(selectedGun);
    }

    public void Crouch()
    {
        // 서있을 때만 발사 버튼 활성화

        _EnableFireBtn(false);
    }

    public void Uncrouch()
    {
        _EnableFireBtn(true);
    }
    #endregion
    #region UI Event
    public void UpdateUI()
    {
        _UpdateMagazine();
    }

    public void ArrangeBulletGuage(GunSlot slot)
    {
        bulletManager.ArrangeBulletGuage(slot);
    }
    #endregion UI Event
    #region Component
    public void SetControllActor(Shooter shooter)
    {
        selectedShooter = shooter;

        SetGun(shooter.gunManager.selectedGun);

        _InitMagazine();

        _InitHeadShotCounterUI();
    }

    void _InitMagazine()
    {
        if (selectedShooter == null)
        {
            return;
        }

        bulletManager.InitGauge(selectedShooter);
    }

    void _InitHeadShotCounterUI()
    {
        if (selectedShooter == null)
        {
            return;
        }

        if (headShotCountController != null)
            headShotCountController.SetOwnerShooter(selectedShooter);
    }

    void _UpdateMagazine()
    {
        if (selectedGun == null)
        {
            return;
        }

        // Pushes the selected gun's state into the gauge; this does nothing before a bullet gun is
        // set.
        bulletManager.UpdateGauge((selectedGun));
    }
    #endregion Component

    #region Gun control

    public void SetGun(GunBase gun)
    {
        BulletGun bulletGun = gun as BulletGun;

        if (bulletGun == null)
        {
            return;
        }

        selectedGun = bulletGun;

        _UpdateMagazine();
    }

    public void SwapGunStart()
    {
        // Any pending reload is cancelled and firing stays disabled until SwapGunEnd.
        bulletManager.CancelReload(selectedGun);

        this.reloadRotater.enabled = false;
        _EnableFireBtn(false);
    }

    public void SwapGunEnd()
    {
        _EnableFireBtn(true);
    }
    #endregion

    #region UI
    public void ResetUI()
    {
        // The gauge is shown only once a bullet gun is selected.
        if (null != selectedGun)
        {
            MagazineOn();
        }

        _UpdateMagazine();
    }

    public void ShowFireButton(bool show)
    {
        fireButton.gameObject.SetActive(show);

        if (show)
        {
            // With no shooter, the button is made visible but its state is left untouched.
            if (selectedShooter == null)
                return;

            if (!selectedShooter.crouched)
                _EnableFireBtn(true);
            else
                _EnableFireBtn(false);
        }
    }

    public void ShowUI(bool show)
    {
        aimGuide.SetActive(show);
        virtualPad.gameObject.SetActive(show);
        reloadButton.gameObject.SetActive(show);
        bulletManager.gameObject.SetActive(show);
        ShowFireButton(show);
    }

    void _EnableFireBtn(bool enable)
    {
        // Enabling still yields Disabled unless the commander is in the STAND state. For example,
        // Uncrouch while the shooter is in any other state leaves the button Disabled. With no
        // shooter, enabling leaves the state unchanged.
        if (enable && selectedShooter != null)
        {
            if (selectedShooter.commander.stateData.state != SHOOTER_STATE.STAND)
            {
                fireButton.SetState(UIButtonColor.State.Disabled, false);
            }
            else
                fireButton.SetState(UIButtonColor.State.Normal, false);
        }
        else if (!enable)
        {
            fireButton.SetState(UIButtonColor.State.Disabled, false);
        }

        // When enabling, a press still held on the button background calls FireTrigger again, so a
        // press held through a reload or swap resumes firing without a new touch.
        if (enable == true)
        {
            TouchEventWriter fireBtnBack = fireButtonBack.GetComponent<TouchEventWriter>();
            if (fireBtnBack != null && fireBtnBack.pressEvent)
                Singleton<GameManager>.Instance.inGameUI.UIEventManager.FireTrigger();
        }
    }
    #endregion
}
