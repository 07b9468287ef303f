/// <summary>
/// Shows open hot time entries in an ongoing list and a next list. Each static Open overload
/// returns false without opening when the tutorial manager's forced check is true or no open
/// entries are found. Otherwise it hands the array to PopupManager, which delivers it to
/// OnOpenEnter as data.
/// </summary>
public class HotTimePopup : PopupBase
{
    public HotTimeOnGoingList hotTimeOnGoing;
    public HotTimeNextList hotTimeNext;

    #region PopupBase
    public override void OnOpenEnter(object data, System.Action callback)
    {
        base.OnOpenEnter(data, callback);

        // Both lists receive the same array. If data is not a MasterHotTime array, the as cast
        // yields null and null is passed on.
        MasterData.MasterHotTime[] hotTimeList = data as MasterData.MasterHotTime[];

        hotTimeOnGoing.Init(hotTimeList);
        hotTimeNext.Init(hotTimeList);
    }
    #endregion

    public static bool Open()
    {
        if (Singleton.Singleton<TutorialManager>.Instance.CheckAvailableForced())
            return false;

        MasterData.MasterHotTime[] hotTimeList = MasterTable.Instance.GetOpendHotTime();
        if (hotTimeList == null || hotTimeList.Length == 0)
            return false;

        PopupManager.Open<HotTimePopup>(hotTimeList);

        return true;
    }

    /// <summary>
    /// Makes the same checks as the parameterless Open, but the lookup is given hotTimeType.
    /// </summary>
    public static bool Open(string hotTimeType)
    {
        if (Singleton.Singleton<TutorialManager>.Instance.CheckAvailableForced())
            return false;

        MasterData.MasterHotTime[] hotTimeList = MasterTable.Instance.GetOpendHotTime(hotTimeType);
        if (hotTimeList == null || hotTimeList.Length == 0)
            return false;

        PopupManager.Open<HotTimePopup>(hotTimeList);

        return true;
    }
}
