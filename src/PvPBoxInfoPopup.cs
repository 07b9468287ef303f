/// <summary>
/// Shows box details by passing the popup data, which must be a boxed uint, to the slot view.
/// </summary>
public class PvPBoxInfoPopup : PopupBase
{
    public PvpBoxSlotInfo pvpBoxSlotInfo;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        base.OnOpenEnter(data, callback);

        pvpBoxSlotInfo.UpdateBox((uint)data);
    }
}
