/*
 * Turns a local player's input into commands for their shooter and keeps the camera and in-game UI
 * in step with the selected gun. SetControlledShooter must run before the other methods. It caches
 * the shooter as Shooter, hands the gun's recoil to the camera manager, and stores the main
 * camera, its culling mask and the user camera controller. Each frame, Update feeds the crosshair
 * a spread radius, then the base Update runs LookAtTarget and UpdateAim, which raycast from the
 * hit checker to set the aim direction. Zooming in hides the Friendly layer and shows a scope
 * effect; zooming out restores the mask, and a coroutine clears the UI after a short delay.
 */
using UnityEngine;
using System.Collections;

public class UserInputController : InputControllerBase
{
    /// <summary>
    /// Owner cast with `as`; the later methods read it without null checks, so the shooter must be
    /// a Shooter.
    /// </summary>
    private Shooter OwnerShooter;
    private Camera _ingameCamera;
    private UserCameraController _userCameraController;
    /// <summary>
    /// The culling mask as it was when the shooter was set; zooming out restores exactly this
    /// value.
    /// </summary>
    private int _ingameCameraCullMask;
    /// <summary>
    /// Pending zoom-off coroutine; a new Zoom call stops it so that a delayed ZoomOff cannot undo a
    /// fresh zoom-in.
    /// </summary>
    private Coroutine _zoomOffCoroutine = null;

    /// <summary>
    /// Delay in seconds, 0.1 by default, before the zoom-off and charging-end UI updates run.
    /// </summary>
    private float gunDelayeffectTime = 0.1f;

    public override void SetControlledShooter(ShooterBase shooter, bool updateUI)
    {
        base.SetControlledShooter(shooter, updateUI);
        Owner = shooter;
        OwnerShooter = Owner as Shooter;
        // The shooter must be non-null and have a selected gun, because its recoil is read here
        // before the camera fields are stored.
        Singleton.Singleton<GameManager>.Instance.cameraManager.SetGunRecoil(OwnerShooter.gunManager.selectedGun.recoil);

        _ingameCamera = Singleton.Singleton<GameManager>.Instance.cameraManager.MainGameCamera;
        _ingameCameraCullMask = _ingameCamera.cullingMask;
        _userCameraController = Singleton.Singleton<GameManager>.Instance.cameraManager.UserCameraController;
    }

    public override void OnLoaded_Battle()
    {

    }

    public override void OnStart_Battle()
    {
        inputControll = true;
    }

    public override void OnEnd_Battle()
    { 
        MafiaDebug.Debug.Log("[GameEnd]", "  OnEnd_Battle in UserInputController");
        // Unlike the AI controllers, the owner stays assigned at battle end; only input is turned
        // off.
        inputControll = false;
    }

    public override void Update()
    {
        //update recoil
        if (null != Singleton.Singleton<GameManager>.Instance.inGameUI &&
            null != Owner && null != Owner.gunManager.selectedGun)
        {
            // The crosshair update runs only when the in-game UI exists and a gun is selected, and
            // base.Update runs afterwards in every case, so aiming continues without the UI.
            GunRecoil recoil = Owner.gunManager.selectedGun.recoil;
            float tspread = Time.deltaTime;
            // Guns other than shotguns pass the recoil's current aim radius; shotguns pass the
            // stat's fixed maxSpreadRadius. Both pass the recoil's aim position and the frame's
            // delta time.
            if(Owner.gunManager.selectedGun.gunStat.stat.gunCategory != GunCategory.Shotgun)
                Singleton.Singleton<GameManager>.Instance.inGameUI.crosshairUI.UpdateRecoilParam(recoil.GetCurAimRadius(), recoil.CurAimPosition, tspread);
            else
                Singleton.Singleton<GameManager>.Instance.inGameUI.crosshairUI.UpdateRecoilParam((float)Owner.gunManager.selectedGun.gunData.NowGunStat.maxSpreadRadius, recoil.CurAimPosition, tspread);
                
        }

        base.Update();
    }

    public override void ReloadStart()
    {
        GunCommandEx.cmd_Gun_Reload_Smart(Owner.gunManager.selectedGun);
    }

    public override void FireTrigger()
    { 
        GunCommandEx.cmd_Gun_Trigger(OwnerShooter.gunManager.selectedGun);
    }

    public override void FireDetrigger()
    {
        GunCommandEx.cmd_Gun_Detrigger(OwnerShooter.gunManager.selectedGun);
    }

    public override void OnFire()
    {
        // Firing cancels any reload shown for the selected gun, refreshes the fire UI, then plays
        // the fire camera animation.
        Singleton.Singleton<GameManager>.Instance.inGameUI.fireUI.bulletManager.CancelReload(OwnerShooter.gunManager.selectedGun);
        Singleton.Singleton<GameManager>.Instance.inGameUI.fireUI.UpdateUI();

        Singleton.Singleton<GameManager>.Instance.cameraManager.PlayCameraAnimation(CameraAnimation.Fire);
    }

    public override void CrouchPressed()
    {
        ShooterCommandEx.cmd_Shooter_Crouch(OwnerShooter);
        // The crouch command goes out first, then the camera controller is told about the crouch.
        _userCameraController.CrouchPressed();
    }

    public override void UncrouchPressed()
    {
        ShooterCommandEx.cmd_Shooter_Stand(OwnerShooter);
        _userCameraController.UncrouchPressed();
    }

    public override void ChangeGunStart()
    {
        uint nextGunGroupId = Owner.gunManager.GetNextGunId();
        GunCommandEx.cmd_Gun_Pack(Owner.gunManager.selectedGun, nextGunGroupId);
    }

    public override void EndChangeGun()
    {
    }

    public override void FixedUpdate()
    {
    }

    public override void Zoom(bool enable)
    {
        // Guns without zoom ignore the call entirely, including zooming out.
        if (OwnerShooter.gunManager.selectedGun.IsEnableZoom())
        {
            // Stopping a pending zoom-off keeps its delayed ZoomOff and scope Hide from running
            // after this call.
            if (_zoomOffCoroutine != null)
            {
                StopCoroutine(_zoomOffCoroutine);
                _zoomOffCoroutine = null;
            }

            if (enable)
            {
                _userCameraController.StartZoom();
                Singleton.Singleton<GameManager>.Instance.inGameUI.fireUI.aimButton.ZoomOn(OwnerShooter.gunManager.selectedGun.gunStat.stat.zoomRatio);
                _SetZoomInCameraSetting();

                // A scope effect is shown only when the gun has a scope prefab name; that name is
                // passed together with the gun action asset bundle name.
                if (!string.IsNullOrEmpty(OwnerShooter.gunManager.selectedGun.gunStat.stat.scopePrefab))
                {
                    Singleton.Singleton<GameManager>.Instance.inGameUI.screenEffectManager.Show(
                        OwnerShooter.gunManager.selectedGun.gunStat.stat.gunActionPrefab_assetBundleName,
                        OwnerShooter.gunManager.selectedGun.gunStat.stat.scopePrefab);
                }
            }
            else
            {
                // The culling mask is restored immediately, while the aim button and scope are
                // cleared after the delay.
                _SetZoomOutCameraSetting();
                _zoomOffCoroutine = StartCoroutine(_OffZoom());
            }
        }
    }
        
    IEnumerator _OffZoom()
    {
        // EndZoom happens right away, before the wait.
        _userCameraController.EndZoom();

        yield return new WaitForSeconds(gunDelayeffectTime);

        Singleton.Singleton<GameManager>.Instance.inGameUI.fireUI.aimButton.ZoomOff();

        // Hide and Reset use the scope prefab name of the gun selected when the wait ends.
        if (OwnerShooter.gunManager.selectedGun.gunStat.stat.scopePrefab.Length > 0)
        {
            Singleton.Singleton<GameManager>.Instance.inGameUI.screenEffectManager.Hide(OwnerShooter.gunManager.selectedGun.gunStat.stat.scopePrefab);
            Singleton.Singleton<GameManager>.Instance.inGameUI.screenEffectManager.Reset(OwnerShooter.gunManager.selectedGun.gunStat.stat.scopePrefab);
        }
    }

    public override void StartCharging(float duration)
    {
        Singleton.Singleton<GameManager>.Instance.inGameUI.chargingUI.StartCharging(duration);
    }

    public override void EndCharging()
    {
        // chargingUI.EndCharging is called now, and _OffCharging calls it again after the delay.
        StartCoroutine(_OffCharging());
        Singleton.Singleton<GameManager>.Instance.inGameUI.chargingUI.EndCharging();
    }
    
    IEnumerator _OffCharging()
    {
        yield return new WaitForSeconds(gunDelayeffectTime);

        Singleton.Singleton<GameManager>.Instance.inGameUI.chargingUI.EndCharging();
    }

    public override void LookAtTarget()
    {
        // Skipped when the player's state is DIE or the shooter has no lookAtTransform.
        if (OwnerShooter.player.state.GetState() != STATE_PAYER.DIE && null != OwnerShooter.lookAtTransform)
        {
            // The look-at transform first copies the world rotation of the hit checker's parent,
            // then is adjusted in local space.
            OwnerShooter.lookAtTransform.eulerAngles = OwnerShooter.hitChecker.transform.parent.eulerAngles;
            
            Vector3 orient =  OwnerShooter.lookAtTransform.localEulerAngles;
            // Example: local angles (10, 30, 5) become (0, 30, 0) when crouched and (10, 32.5, 5)
            // when standing.
            if (OwnerShooter.crouched)
            {
                orient.x = 0;
                orient.z = 0;
            }
            else
            {
                orient.y += 2.5f;
            }
            
            OwnerShooter.lookAtTransform.localEulerAngles = orient;
        }
    }

    public override void UpdateAim()
    {
        Ray _ray = new Ray(OwnerShooter.hitChecker.transform.position, OwnerShooter.hitChecker.transform.forward);

        RaycastHit data;
        // First tries the target layer and Floor within 100 units, then falls back to the
        // BulletBoard layer; if nothing is hit, aimDirection keeps its previous value.
        if (Physics.Raycast(_ray, out data, 100.0f, PluginUtil.GetLayerMask(OwnerShooter.targetLayerName, "Floor")))
        {
            // aimDirection is the unnormalized vector to the hit point, so its length equals the
            // hit distance.
            OwnerShooter.gunManager.aimDirection = data.point - OwnerShooter.hitChecker.transform.position;
            
        }
        else if (Physics.Raycast(_ray, out data, 100.0f, PluginUtil.GetLayerMask("BulletBoard")))
        {
            OwnerShooter.gunManager.aimDirection = data.point - OwnerShooter.hitChecker.transform.position;
        }
    }

    public override void StartSkill(mfSkillBase skill)
    {
        if (skill != null)
        {
            // StartSkill_Net runs before the DoSkill command; a null skill is ignored.
            skill.StartSkill_Net();
            SkillCommandEx.cmd_Skill_DoSkill(skill);
        }
    }

    private void _SetZoomInCameraSetting()
    {
        if (null != _ingameCamera)
        {
            int layer = PluginUtil.GetLayerMask("Friendly");
            // If the saved mask includes the Friendly bits, zooming in clears just those bits and
            // leaves all other layers as saved.
            _ingameCamera.cullingMask = _ingameCameraCullMask & ~layer;
        }
    }

    private void _SetZoomOutCameraSetting()
    {
        if (null != _ingameCamera)
        {
            _ingameCamera.cullingMask = _ingameCameraCullMask;
        }
    }
}
