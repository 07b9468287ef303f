/// <summary>
/// Limits gun selection to the first slot: picks for other slots are ignored, the first slot is
/// offered only while its id is 0, and the next step opens once a nonzero gun is chosen.
/// </summary>
public class SoleGunSelectionUIElement : GunSelectionUIElement
{
    protected override void _SelectGunSlot(GunSlot slot, uint gunID)
    {
        if (slot == GunSlot.Slot1)
        {
            _slot1SelectedGunID = gunID;
        }
    }

    protected override GunSlot _GetAvailableSlot()
    {
        if (0 == _slot1SelectedGunID)
        {
            return GunSlot.Slot1;
        }

        return GunSlot.NONE;
    }

    protected override bool _CheckNextStep()
    {
        if (0 < _slot1SelectedGunID)
        {
            return true;
        }

        return false;
    }
}
