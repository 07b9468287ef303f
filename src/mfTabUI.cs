/*
 * Tab group where selecting a tab shows its panel and hides every other listed tab's panel.
 * OnOpenEnd selects the first tab and switches the toggle on, and SetActivate copies the toggle's
 * value into BattleTestOptionManager.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton;

public class mfTabUI : MonoBehaviour
{
    public List<mfTabObj> tabs;
    public UIToggle activate;

    public void OnOpenEnd()
    {
        // Needs at least one tab; an empty list throws here.
        Select(tabs[0]);

        if (activate != null)
        {
            activate.value = true;
        }
    }

    public void Select(mfTabObj selectedTab)
    {
        _SelectTab(selectedTab);
    }

    void _SelectTab(mfTabObj selectedTab)
    {
        int count = tabs.Count;
        for (int i = 0; i < count; i++)
        {
            // A tab missing from the list leaves every listed panel hidden.
            if (tabs[i] == selectedTab) selectedTab.ActivateTab(true);
            else tabs[i].ActivateTab(false);
        }
    }

    public void SetActivate()
    {
        Singleton<BattleTestOptionManager>.Instance.activate = activate.value;
    }
}
