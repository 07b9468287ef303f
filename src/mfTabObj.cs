/*
 * One tab of an mfTabUI: SelectTab asks its owner to select this tab, doing nothing without an
 * owner, and ActivateTab shows or hides its panel.
 */
using UnityEngine;

public class mfTabObj : MonoBehaviour
{
    public mfTabUI Owner;
    public UIButton tabBtn;
    public GameObject tabPanel;

    public void SelectTab()
    {
        if (Owner != null) Owner.Select(this);
    }

    public void ActivateTab(bool activate)
    {
        if (activate)
        {
            tabPanel.SetActive(true);
        }
        else
        {
            tabPanel.SetActive(false);
        }
    }
}
