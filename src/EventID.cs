/// <summary>
/// Defines string event names for a popup manager, individual popups and a shooter firing.
/// Listeners match on the string value, not on the constant's name.
/// </summary>
public static class EventID
{
    public const string POPUPMGR_POP = "POPUPMGR_POP";
    public const string POPUPMGR_OPEN = "POPUPMGR_OPEN";
    public const string POPUP_OPEN = "POPUP_OPEN";
    public const string POPUP_CLOSE = "POPUP_CLOSE";
    public const string POPUP_END = "POPUP_END";
    public const string POPUP_FOCUS_OUT = "POPUP_FOCUS_OUT";
    public const string POPUP_FOCUS_IN = "POPUP_FOCUS_IN";
    public const string POPUPMGR_CLOSE = "POPUPMGR_CLOSE";
    public const string POPUPMGR_CLOSEALL = "POPUPMGR_CLOSEALL";
    public const string POPUPMGR_HIDE = "POPUPMGR_HIDE";
    public const string POPUPMGR_HIDEALL = "POPUPMGR_HIDEALL";
    public const string POPUPMGR_UNHIDE = "POPUPMGR_UNHIDE";
    public const string POPUPMGR_UNHIDEALL = "POPUPMGR_UNHIDEALL";
    /// <summary>
    /// The stored text is "POPUPMGR_UPDATE", not the constant's name, so code comparing against a
    /// literal must use that shorter text.
    /// </summary>
    public const string POPUPMGR_UPDATE_DATA = "POPUPMGR_UPDATE";
    public const string POPUPMGR_GET_POPUP_BASE = "POPUPMGR_GET_POPUP_BASE";
    public const string POPUPMGR_CLEAR = "POPUPMGR_CLEAR";
    public const string SHOOTER_FIRE = "SHOTTER_FIRE";
}
