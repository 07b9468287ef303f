/*
 * On Start, hands the local player's main shooter, this object and the shooter camera to a
 * PlayMaker camera FSM and enables it. It then sets the ready camera pose and makes shooters use
 * this object's ray hit checker. After that, crouch, zoom and fire inputs reach the FSM as named
 * events, while position and field of view can be set directly.
 */
using MAFIA;
using HutongGames.PlayMaker;
using UnityEngine;

public class UserCameraController : MonoBehaviour
{
    public RayHitChecker userHiterChecker;

    public Vector3 readyPosition;

    public float readyFOV;

    public float readyAngleX;

    public Camera shooterCamera;

    public UserAimControl aimControl;

    public PlayMakerFSM cameraFSM;

    void Start()
    {

        var myPlayer = BattlePlayerManager.Instance.GetMyPlayer();

        Shooter shooter = myPlayer.GetMainShooter() as Shooter;
        Driver driver = myPlayer.GetMainDriver() as Driver;

        // These variables are filled before the FSM is enabled below, so its first state already
        // has them.
        cameraFSM.SetGameObjectValue("Shooter", shooter.gameObject);
        cameraFSM.SetGameObjectValue("UserCameraController", gameObject);
        cameraFSM.SetGameObjectValue("ShooterCamera", shooterCamera.gameObject);

        cameraFSM.enabled = true;


        transform.localPosition = readyPosition;

        // Only pitch is set; yaw and roll become zero.
        transform.localEulerAngles = Vector3.right * readyAngleX;

        aimControl.SetFov(readyFOV);

        shooter.hitChecker = userHiterChecker;

        // The callback gives the same checker to whichever shooters the player passes for
        // SHOOTER_TYPE.SHOOTER.
        myPlayer.RunFunctionShooter(SHOOTER_TYPE.SHOOTER, p => p.hitChecker = userHiterChecker);
    }
    
    public void SetXInvert()
    {

    }

    public float GetRotLimitRatio()
    {
        return 1;
    }
    
    public void SetPosition(Vector3 position)
    {
        transform.localPosition = position;
    }

    public void SetFOV(float fov)
    {
        aimControl.SetFov(fov);
    }

    /// <summary>
    /// Each handler from here sends only an event string, so the strings must match the FSM's event
    /// names.
    /// </summary>
    public void CrouchPressed()
    {
        cameraFSM.SendEvent("HideStart");
    }

    public void UncrouchPressed()
    {
        cameraFSM.SendEvent("StandStart");
    }

    public void StartZoom()
    {
        cameraFSM.SendEvent("ZoomStart");
    }

    public void EndZoom()
    {
        cameraFSM.SendEvent("ZoomEnd");
    }

    public void StartDriverShoot()
    {
    }

    public void EndDriverShoot()
    { 
    }

    public void StartShooterFire()
    {
        cameraFSM.SendEvent("FireStart");
    }

    public void EndShooterFire()
    {
        cameraFSM.SendEvent("FireEnd");
    }
}
