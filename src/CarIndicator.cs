/*
 * Drives the car menu badge. It re-checks on enable and whenever a new car is saved. An unseen car
 * reward or car skin shows the "new" marker; otherwise a red dot shows when some car can be
 * upgraded.
 */
using UnityEngine;

public class CarIndicator : BaseIndicator
{
    void OnEnable()
    {
        _CheckCar();
        RadioStation.OnNewCarSaved += _CheckCar;
    }

    void OnDisable()
    {
        RadioStation.OnNewCarSaved -= _CheckCar;
    }

    private void _CheckCar()
    {
        if(SLUD.IsSavedNewRewardData(DefsReward.RewardType.CAR,0))
        {
            newIndicator.SetActive(true);
            redDotIndicator.SetActive(false);
            return;
        }

        if(SLUD.IsSavedNewCarSkin())
        {
            newIndicator.SetActive(true);
            redDotIndicator.SetActive(false);
            return;
        }

        // The "new" markers take priority over the red dot, so the red dot is only considered
        // here.
        newIndicator.SetActive(false);
        redDotIndicator.SetActive(Singleton.Singleton<LocalUserData>.Instance.CheckUpgradeableCar());
    }
}
