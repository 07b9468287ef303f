/*
 * Shows a "new" mark when saved game data lists new agit IDs, and reports the same state to an
 * optional DrawerChecker under this object's name. It checks on enable and again on each
 * RadioStation new-agit-saved event while enabled.
 */
using BeaconTool;
using UnityEngine;

public class ThemeChecker : MonoBehaviour
{
    public GameObject objectNew;

    /// <summary>
    /// MoneyBarAgitDrawer에서 붙어있는 경우만 세팅.
    /// 메인 로비의 경우는 MoneyBarMainDrawer에 제거됨.
    /// </summary>
    public DrawerChecker drawerChecker;

    private void OnEnable()
    {
        CheckTheme();
        RadioStation.OnNewAgitSaved += CheckTheme;
    }

    private void OnDisable()
    {
        RadioStation.OnNewAgitSaved -= CheckTheme;
    }

    private void CheckTheme()
    {
        object obj = GameDataManager.LoadGameData("NewAgit", false);
        // Missing data, or data stored as another type, becomes null here and counts as nothing
        // new.
        uint[] newIDArray = obj as uint[];

        if (newIDArray != null && 0 < newIDArray.Length)
        {
            SetEnableChecker(true);
        }
        else
        {
            SetEnableChecker(false);
        }
    }

    private void SetEnableChecker(bool value)
    {
        objectNew.SetActive(value);

        if (drawerChecker != null)
        {
            // This GameObject's name identifies the checker in the report.
            drawerChecker.UpdateState(gameObject.name, value);
        }
    }
}
