/*
 * Enables the start button only while both the gun check and the play-count check are true. Both
 * start false, and each setter refreshes the button at once.
 */
using UnityEngine;

public class SponsorBattleStartButton : MonoBehaviour
{
    public UIButton buttonStart;

    bool checkGun = false;
    bool checkPlayCount = false;

    public void SetGunCheck(bool value)
    {
        checkGun = value;
        _UpdateButton();
    }

    public void SetPlayCountCheck(bool value)
    {
        checkPlayCount = value;
        _UpdateButton();
    }

    void _UpdateButton()
    {
        buttonStart.isEnabled = checkGun && checkPlayCount;
    }   
}
