/*
 * Shows the option guide badge from the "AvailableOptionGuide" preference, re-reading it on option
 * updates and reporting it to an optional DrawerChecker.
 */
using UnityEngine;

public class OptionChecker : MonoBehaviour 
{
    public GameObject optionIndicatorIcon;
    public DrawerChecker drawerChecker;

    void OnEnable()
    {
        RadioStation.OnOptionUpdate += UpdateOption;

        UpdateOption();
    }

    void OnDisable()
    {
        RadioStation.OnOptionUpdate -= UpdateOption;
    }

    void UpdateOption()
    {
        // Defaults to true, so the badge shows until the preference is stored as false.
        bool value = MafiaPlayerPrefs.GetBool("AvailableOptionGuide", true);
        SetEnableChecker(value);
    }

    void SetEnableChecker(bool value)
    {
        optionIndicatorIcon.SetActive(value);

        if (drawerChecker != null)
        {
            drawerChecker.UpdateState(this.gameObject.name, value);
        }
    }
}
