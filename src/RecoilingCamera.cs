/*
 * Eases the camera's local rotation toward the current gun recoil, scaled by CameraFollowingRatio.
 * It stays idle until DisableUpdate is set false, so SetGunRecoil must come first.
 */
using UnityEngine;
using MafiaDebug;

public class RecoilingCamera : MonoBehaviour {

    private GunRecoil _recoil;
    public float recoillingSpeed = 20f;
    bool disableUpdate = true;

    public bool DisableUpdate
    {
        set { disableUpdate = value; }
    }
    public void SetGunRecoil(GunRecoil recoil)
    {
        _recoil = recoil;
    }

    public void Update()
    {
        if (disableUpdate) return;

        Vector3 euler = _recoil.GetRecoilRotation();
        float rotX = euler.x * _recoil.CameraFollowingRatio;
        float rotY = euler.y * _recoil.CameraFollowingRatio;
        Quaternion quat = Quaternion.Euler(rotX, rotY, 0);

        // At speed 20 and 60 fps the factor is about 0.33 per frame; frames of 0.05 s or longer
        // snap fully.
        transform.localRotation = Quaternion.Slerp(transform.localRotation, quat, Mathf.Clamp01(recoillingSpeed * Time.deltaTime));
    }
}
