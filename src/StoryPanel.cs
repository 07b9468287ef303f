/*
 * Base class for story mode panels. EnterPanel stores the panel-change callback before calling
 * Initialize, whose default just refreshes the UI. ChangePanel runs OnSelect and then passes the
 * subclass's change parameter and next panel through that callback. ExitPanel drops the callback
 * first, so a later ChangePanel only runs OnSelect.
 */
using UnityEngine;
using MafiaDebug;
using MasterData;

public class StoryPanel : MonoBehaviour {
    [SerializeField]
    bool _isAlwaysShow;

    public delegate void ParamObjectAction(object _data);
    public ParamObjectAction PreAnimationAction;
    public ParamObjectAction PostAnimationAction;

    public delegate void ParamObjectAndPanelAction(object _data, StoryModePanel nextPanel);
    protected ParamObjectAndPanelAction SelectedAction;

    public bool IsAlwaysShow
    {
        get
        {
            return _isAlwaysShow;
        }
    }

    public void EnterPanel(object data, ParamObjectAndPanelAction panelChangeAction)
    {
        SelectedAction = panelChangeAction;

        Initialize(data);
    }

    public void ExitPanel()
    {
        SelectedAction = null;
        Exit();
    }

    protected virtual void Initialize(object data)
    {
        UpdateUI();
    }

    public virtual void Exit()
    {
    }

    public virtual void ChangePanel(uint id)
    {
        OnSelect(id);

        if (SelectedAction != null)
        {
            SelectedAction(GetChangeParam(), GetNextPanel());
        }
    }

    protected virtual object GetChangeParam()
    {
        return null;
    }

    /// <summary>
    /// The default next panel is the invalid value; subclasses that navigate override this.
    /// </summary>
    protected virtual StoryModePanel GetNextPanel()
    {
        return StoryModePanel.INVAILD;
    }

    public virtual void OnSelect(uint id)
    {
    }

    public virtual void UpdateUI()
    {
    }

    public void ShowRewardBoxList()
    {
        
    }
}
