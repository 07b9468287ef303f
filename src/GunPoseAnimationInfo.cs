/*
 * Holds the animation state names for one gun pose. Each getter returns its explicit name, or
 * gunType plus a fixed suffix when that name is empty.
 */
using UnityEngine;

public class GunPoseAnimationInfo : MonoBehaviour
{
    public string gunType;
    public string shot;
    public string reload;
    public string idle;
    public string hide;

    public Vector3 eulerAngleOnCloset;
    public Vector3 positionOffsetInCloset;

    public string GetShot()
    {
        // For example, gunType "Pistol" with shot left empty returns "PistolShot".
        if (shot.Length == 0)
            return gunType + "Shot";
        else
            return shot;
    }

    public string GetReload()
    {
        if (reload.Length == 0)
            return gunType + "Reload";
        else
            return reload;
    }
    public string GetIdle()
    {
        if (idle.Length == 0)
            return gunType + "Idle";
        else
            return idle;
    }

    public string GetHide()
    {
        if (hide.Length == 0)
            return gunType + "Hide";
        else
            return hide;
    }
}
